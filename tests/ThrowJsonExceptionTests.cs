/*
 * Tests the ThrowJsonException MVC filter by building a fake request whose response writes into a
 * StringWriter, running OnException, then executing the resulting action so the body can be read.
 * The test class also serves as the application logger and keeps the last logged message. Ajax
 * requests, marked through the query string, must come back handled as a 400 JSON error, while
 * other requests are left unhandled.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using VallaLio.Seed.Diagnostics;
using VallaLio.Seed.ExceptionHandling;
using VallaLio.Seed.Logging;
using Xunit;

public class ThrowJsonExceptionTests : ILogger
{
    string logged;
    void ILogger.Error(string message, Exception exception) => logged = message;

    static (ExceptionContext, string) Run(string query, Exception ex)
    {
        var writer = new StringWriter();
        var http = new HttpContext(new HttpRequest("", "http://localhost/", query), new HttpResponse(writer));
        var context = new ExceptionContext { HttpContext = new HttpContextWrapper(http), Exception = ex };
        new ThrowJsonException().OnException(context);
        context.Result.ExecuteResult(context);
        return (context, writer.ToString());
    }

    [Fact]
    public void AjaxAnswers400JsonAndLogs()
    {
        // The logger is static and shared, so it must be set before Run for the filter's logging
        // to reach this instance.
        LoggerFactory.MainLogger = this;
        var (context, body) = Run("X-Requested-With=XMLHttpRequest", new AppException("Falta"));
        Assert.True(context.ExceptionHandled);
        Assert.Equal(400, context.HttpContext.Response.StatusCode);
        Assert.Equal("{\"name\":\"VallaLio.Seed.ExceptionHandling.AppException\",\"message\":\"Falta\",\"stacktrace\":null}", body);
        Assert.Equal("Falta", logged);
        (_, body) = Run("X-Requested-With=XMLHttpRequest", new Exception());
        Assert.Contains("\"message\":\"Se present", body);
    }

    [Fact]
    public void PlainRequestIsLeftAlone()
    {
        // An empty query carries no X-Requested-With value, so the request is not treated as Ajax.
        var (context, body) = Run("", new AppException("x"));
        Assert.False(context.ExceptionHandled);
        Assert.Empty(body);
    }
}
