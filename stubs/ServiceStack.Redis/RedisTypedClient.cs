// A local replacement for the package ServiceStack.Redis, which is not served here:
// the typed client that RedisClient.As<T>() gives. It keeps each value as JSON (Newtonsoft.Json)
// under "urn:<type name>:<id>", the id being the value's "id" property, through StackExchange.Redis.
using System.Reflection;
using Newtonsoft.Json;
using StackExchange.Redis;

namespace ServiceStack.Redis
{
    public class RedisTypedClient<T>
    {
        private readonly RedisClient client;

        internal RedisTypedClient(RedisClient client)
        {
            this.client = client;
        }

        // The stored value, or null (default) when nothing is kept under this id.
        public T GetById(string id)
        {
            RedisValue value = client.Database.StringGet(RedisClient.KeyOf<T>(id));
            if (value.IsNull)
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(value.ToString());
        }

        // Keeps the value under its own id (SET, no expiry).
        public void Store(T entity)
        {
            PropertyInfo idProperty = typeof(T).GetProperty("id");
            string id = idProperty.GetValue(entity).ToString();
            client.Database.StringSet(RedisClient.KeyOf<T>(id), JsonConvert.SerializeObject(entity));
        }
    }
}
