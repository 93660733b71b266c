/*
 * Four utilisation type values; the default is STANDALONE (0), and Normal is 3.
 */
namespace TWS_Constants
{
    public enum EUtilisationType
    {
        STANDALONE,
        MASTER,
        SLAVE,
        Normal
    }
}
