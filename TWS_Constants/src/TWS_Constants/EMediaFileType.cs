namespace TWS_Constants
{
    public enum EMediaFileType
    {
        encrypt_original = 0,
        Mp3 = 1,
        mp3 = 2,
        original = 3,
        pdf = 4,
        SpeeX = 5,
        spx = 6,
        Wav = 7,
        wav = 8
    }
}
