namespace TWS_Constants
{
    /// <summary>
    /// This class contains all constants that are need in Rules.
    /// </summary>
    public class ERuleConstant
    {
        /// <summary>
        /// Используется при отображении данных ограничений.
        /// </summary>
        public const string HIDDEN_NUMBER = "****";

        /// <summary>
        /// Используется при отображении данных ограничений.
        /// </summary>
        public const char REGULAR_EXPR_ALL = '*';

    }
}
