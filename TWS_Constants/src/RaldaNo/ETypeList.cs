/*
 * Names three list kinds; NORMAL has the value 0 and is therefore the default of an unset field.
 */
namespace RaldaNo
{
    public enum ETypeList
    {
        NORMAL,
        ALLCONTACTS,
        RELATIONSCALLS
    }
}
