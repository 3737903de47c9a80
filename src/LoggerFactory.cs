namespace VallaLio.Seed.Logging
{
    /// <summary>
    /// Loggers asignados por la aplicación al iniciar
    /// </summary>
    public static class LoggerFactory
    {
        public static ILogger MainLogger { get; set; }
    }
}
