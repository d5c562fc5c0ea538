/*
 * Shares one process-wide Redis connection to localhost, opened on the first read of Connection
 * and reused afterwards.
 */
using StackExchange.Redis;
using System;

namespace LibreriaConexion.Services
{
    public class RedisDB
    {
        private static Lazy<ConnectionMultiplexer> _lazyconnection = new Lazy<ConnectionMultiplexer>(() =>
        ConnectionMultiplexer.Connect("localhost"));

        public static ConnectionMultiplexer Connection
        {
            get { return _lazyconnection.Value; }
        }
    }
}
