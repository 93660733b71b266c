/*
 * Looks up the current conversation id for a set of person guids by passing the request straight
 * to the database reached through SelleNia.CContext.
 */
using System.Xml.Serialization;
using TWS_Logger;
using TWS_Constants;
using TWS_Interfaces;
using System.ServiceModel.Description;
using SelleNia;
using System.Collections.Concurrent;
using GenericServicesInternal;
namespace GenericServicesInternal
{
    internal class ConversationLookup
    {
        /// <summary>
        /// The array is passed on unchanged, with no check here for null or empty input.
        /// </summary>
        public static string GetCurrentConversationIdByPersonGuids(string[] personGuids)
        {
            return SelleNia.CContext.Database.GetCurrentConversationIdByPersonGuids(personGuids);
        }
    }
}
