/*
 * An MVC exception filter that, for AJAX requests only, marks the exception handled, sets HTTP
 * 400, logs it and returns JSON with the exception type, a message and, when debugging is enabled,
 * the full exception text. Subclasses can override the logging and the generic message.
 */
using VallaLio.Seed.ExceptionHandling;
using VallaLio.Seed.Logging;
using System;
using System.Web.Mvc;

namespace VallaLio.Seed.Diagnostics
{
    /// <summary>
    /// Filtro de Excepciones para Error Http  400
    /// </summary>
    public class ThrowJsonException : FilterAttribute, IExceptionFilter
    {
        public void OnException(ExceptionContext filterContext)
        {
            // Non-AJAX requests return with ExceptionHandled still false, so other filters or the
            // normal error page apply.
            if (!filterContext.RequestContext.HttpContext.Request.IsAjaxRequest())
                return;

            filterContext.ExceptionHandled = true;

            Exception ex = filterContext.Exception;
            filterContext.RequestContext.HttpContext.Response.StatusCode = 400;
            Logg(filterContext);

            // Only AppException messages reach the client; any other exception gets the generic
            // text. AllowGet lets GET requests receive this JSON too.
            filterContext.Result = new JsonResult
            {
                Data = new
                {
                    name = ex.GetType().ToString(),
                    message = ex is AppException ? ex.Message : GetDefaultErrorMessage(),
                    stacktrace = filterContext.HttpContext.IsDebuggingEnabled ? ex.ToString() : null
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        /// <summary>
        /// Registra el error en loggers disponibles
        /// </summary>
        protected virtual void Logg(ExceptionContext context)
        {
            // With no main logger configured, the error is silently not logged.
            if (LoggerFactory.MainLogger == null)
                return;

            LoggerFactory.MainLogger.Error(context.Exception.Message, null);
        }

        /// <summary>
        /// Obtiene el messages de error por defecto para implementar si no fue asignado un mensaje específico
        /// </summary>
        protected virtual string GetDefaultErrorMessage()
        {
            return "Se presentó una condición de falla. Por favor, reintente y si se repite el inconveniente comuníquelo al soporte técnico del sistema.";
        }

    }
}
