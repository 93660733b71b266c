using System;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Action types of the documents whose reading is ruled by view access rights.
    /// </summary>
    public static class CDocumentViewAccessRightActionTypes
    {
        public const EActionType Call = EActionType.CALL;
    }
}
