namespace TWS_Constants
{
    public enum ECalendarState
    {
        Available = 0,
        BUSY = 1,
        Busy = 2,
        Closed = 3,
        eBusy = 4,
        eOutOfOffice = 5,
        eTentative = 6,
        FREE = 7,
        Free = 8,
        Invalid = 9,
        NotOpened = 10,
        Offline = 11,
        OOF = 12,
        Opened = 13,
        OutOfOffice = 14,
        TENTATIVE = 15,
        Tentative = 16,
        Unknow = 17,
        WORKING_ELSEWHERE = 18,
        WorkingElsewhere = 19
    }
}
