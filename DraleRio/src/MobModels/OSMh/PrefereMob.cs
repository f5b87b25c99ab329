/*
 * Holds a token plus seven pairs of a string and a bool, matched only by their number, with no
 * logic. The bools start false and the strings null, and nothing here ties a flag to its text.
 */
namespace DraleRio.MobModels.OSMh
{
    public class PrefereMob
    {
        public string token { get; set; }
        public string msgPush1 { get; set; }
        public string msgPush2 { get; set; }
        public string msgPush3 { get; set; }
        public string msgPush4 { get; set; }
        public string msgPush5 { get; set; }
        public string msgPush6 { get; set; }
        public string msgPush7 { get; set; }
        public bool push1 { get; set; }
        public bool push2 { get; set; }
        public bool push3 { get; set; }
        public bool push4 { get; set; }
        public bool push5 { get; set; }
        public bool push6 { get; set; }
        public bool push7 { get; set; }
    }

}
