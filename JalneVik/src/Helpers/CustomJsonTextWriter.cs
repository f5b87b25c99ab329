/*
 * Counts how deeply JSON objects are nested while writing; arrays do not change the count.
 */
using Newtonsoft.Json;
using System.IO;

namespace JalneVik.Helpers
{
    public class CustomJsonTextWriter : JsonTextWriter
    {
        public CustomJsonTextWriter(TextWriter textWriter) : base(textWriter) { }

        public int CurrentDepth { get; private set; }

        public override void WriteStartObject()
        {
            // The count goes up before the base call, so it reads 1 inside a top-level object.
            CurrentDepth++;
            base.WriteStartObject();
        }

        public override void WriteEndObject()
        {
            CurrentDepth--;
            base.WriteEndObject();
        }
    }
}
