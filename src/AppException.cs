using System;

namespace VallaLio.Seed.ExceptionHandling
{
    /// <summary>
    /// Excepción con mensaje para el usuario
    /// </summary>
    public class AppException : Exception
    {
        public AppException(string message) : base(message) { }
    }
}
