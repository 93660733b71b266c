/*
 * Queries records of any entity type with a filter and reduces each one to a CMiniData carrying
 * only Guid and Label strings, read by reflection through property names taken from the string
 * table.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        #region Short data helpers
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private CMiniData MapToMiniData<T>(T record)
        {
            CMiniData miniData = new CMiniData();
            // If the type has no such property, Guid stays unset instead of throwing.
            PropertyInfo guidProperty = typeof(T).GetProperty(StringTable.StringLookup.GetString(1102));
            if (guidProperty != null)
            {
                // The as cast gives null when the value is not a string.
                miniData.Guid = guidProperty.GetValue(record, null) as string;
            }
            // The second name is tried only when the type lacks the first.
            PropertyInfo labelProperty = typeof(T).GetProperty(StringTable.StringLookup.GetString(1114)) ?? typeof(T).GetProperty(StringTable.StringLookup.GetString(1126));
            if (labelProperty != null)
            {
                miniData.Label = labelProperty.GetValue(record, null) as string;
            }
            return miniData;
        }
        #endregion
        #region Helpers
        /// <summary>
        /// The filter is applied on the database queryable, and AsEnumerable moves mapping into
        /// memory, giving one entry per matched record.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private CMiniData[] FindMiniData<T>(Expression<Func<T, bool>> filter) where T : class => CContext.Database.Queryable<T>().Where(filter).AsEnumerable().Select(new Func<T, CMiniData>(this.MapToMiniData<T>)).ToArray();
        #endregion
    }
}
