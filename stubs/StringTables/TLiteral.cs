// Stand-in for the message table class TLiteral, which is not in the repository; its texts are not
// either. It decodes nothing: each entry's GetMessage returns a placeholder that names the table
// and the entry. Code whose result rests on the hidden text gets this placeholder instead.
internal static class TLiteral
{
    internal sealed class Entry
    {
        private readonly string name;

        internal Entry(string name)
        {
            this.name = name;
        }

        public string GetMessage()
        {
            return "{TLiteral." + name + "}";
        }
    }

    public static readonly Entry KL_3031 = new Entry("KL_3031");
    public static readonly Entry KL_3032 = new Entry("KL_3032");
    public static readonly Entry KL_3034 = new Entry("KL_3034");
    public static readonly Entry KL_3035 = new Entry("KL_3035");
    public static readonly Entry KL_3037 = new Entry("KL_3037");
    public static readonly Entry KL_3038 = new Entry("KL_3038");
    public static readonly Entry KL_3040 = new Entry("KL_3040");
    public static readonly Entry KL_3041 = new Entry("KL_3041");
    public static readonly Entry KL_3042 = new Entry("KL_3042");
    public static readonly Entry KL_3043 = new Entry("KL_3043");
    public static readonly Entry KL_3044 = new Entry("KL_3044");
    public static readonly Entry KL_3045 = new Entry("KL_3045");
    public static readonly Entry KL_3046 = new Entry("KL_3046");
    public static readonly Entry KL_3048 = new Entry("KL_3048");
}
