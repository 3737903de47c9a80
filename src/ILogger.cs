using System;

namespace VallaLio.Seed.Logging
{
    /// <summary>
    /// Logger de la aplicación
    /// </summary>
    public interface ILogger
    {
        void Error(string message, Exception exception);
    }
}
