/*
 * Three zip type values; GZIP (1) and Gzip (2) differ only in case but are separate members.
 */
namespace TWS_Constants
{
    public enum EZipType
    {
        ZIP,
        GZIP,
        Gzip
    }
}
