/*
 * Looks up a current conversation id for a set of person GUID strings by passing the array
 * straight to the shared database object and returning its result.
 */
using System;
using System.ServiceModel;
using TWS_Constants;
using TWS_Interfaces;
using SelleNia;
using TWS_Logger;
using System.Data.SqlClient;
using TWS_Database;
namespace ConversationLookup
{
	 class ConversationResolver
	{
		// Code for GetCurrentConversationIdByPersonGuids
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static String GetCurrentConversationId(String[] personGuids)
		{
			// The array is not checked here, so null or empty input reaches the database call as
			// given, and any exception it throws propagates to the caller.
			return CContext.Database.GetCurrentConversationIdByPersonGuids(personGuids);

		}
	}
}
