// A local replacement for the package ServiceStack.Redis, which is not served here.
// It has only the members that CacheUtil (SiServCore) calls, and hands the work on to
// StackExchange.Redis (the connection and the commands) and Newtonsoft.Json (the stored values).
// A typed value is kept as JSON under the key "urn:<type name>:<id>".
using System;
using System.Collections.Generic;
using StackExchange.Redis;

namespace ServiceStack.Redis
{
    public class RedisClient : IDisposable
    {
        // Connected on the first command, so that a server that can't be reached fails that command.
        private readonly Lazy<ConnectionMultiplexer> connection;

        // host is "host" or "host:port" (6379 when no port is given).
        public RedisClient(string host)
        {
            connection = new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(host));
        }

        internal IDatabase Database
        {
            get { return connection.Value.GetDatabase(); }
        }

        internal static string KeyOf<T>(string id)
        {
            return "urn:" + typeof(T).Name + ":" + id;
        }

        public RedisTypedClient<T> As<T>()
        {
            return new RedisTypedClient<T>(this);
        }

        // SADD set item
        public void AddItemToSet(string setId, string item)
        {
            Database.SetAdd(setId, item);
        }

        // SMEMBERS set
        public HashSet<string> GetAllItemsFromSet(string setId)
        {
            HashSet<string> items = new HashSet<string>();
            foreach (RedisValue value in Database.SetMembers(setId))
            {
                items.Add(value.ToString());
            }
            return items;
        }

        // Removes the value that As<T>().Store kept under this id.
        public void DeleteById<T>(string id)
        {
            Database.KeyDelete(KeyOf<T>(id));
        }

        public void Dispose()
        {
            if (connection.IsValueCreated)
            {
                connection.Value.Dispose();
            }
        }
    }
}
