// Stand-in for the message table class LogMessages, which is not in the repository; its texts are not
// either. It decodes nothing: each entry's GetMessage returns a placeholder that names the table
// and the entry. Code whose result rests on the hidden text gets this placeholder instead.
internal static class LogMessages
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
            return "{LogMessages." + name + "}";
        }
    }

    public static readonly Entry KL_3033 = new Entry("KL_3033");
    public static readonly Entry KL_LOG_225 = new Entry("KL_LOG_225");
    public static readonly Entry KL_LOG_226 = new Entry("KL_LOG_226");
    public static readonly Entry KL_LOG_227 = new Entry("KL_LOG_227");
    public static readonly Entry KL_LOG_228 = new Entry("KL_LOG_228");
    public static readonly Entry KL_LOG_229 = new Entry("KL_LOG_229");
    public static readonly Entry KL_LOG_230 = new Entry("KL_LOG_230");
    public static readonly Entry KL_LOG_231 = new Entry("KL_LOG_231");
    public static readonly Entry KL_LOG_232 = new Entry("KL_LOG_232");
}
