/*
 * Makes the output of each serialized property depend on a switch the caller supplies. Each
 * property's ShouldSerialize predicate is wrapped so that the switch is checked first, together
 * with any predicate the base resolver already set.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Reflection;

namespace JalneVik.Helpers
{
    public class CustomContractResolver : DefaultContractResolver
    {
        private readonly Func<bool> _includeProperty;
        public CustomContractResolver(Func<bool> includeProperty)
        {
            _includeProperty = includeProperty;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);

            var shouldSerialize = property.ShouldSerialize;

            // This runs for each instance on every write, so a change in the callback takes effect
            // even after the property contract is built. When the callback returns false, the
            // original predicate is skipped.
            property.ShouldSerialize = instance =>
                {
                    return _includeProperty() && (shouldSerialize == null || shouldSerialize(instance));
                };

            return property;
        }
    }
}
