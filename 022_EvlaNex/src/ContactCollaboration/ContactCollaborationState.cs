namespace ContactCollaboration
{
	/// <summary>
	/// Holds one contact with its collaboration infos; both stay null until set.
	/// </summary>
	internal class ContactCollaborationState
	{
		private SELDAREX_Database.CContact _contact;
		private SELDAREX_Database.CCollaborationInfos _collaborationInfos;

		public SELDAREX_Database.CContact GetContact()
		{
			return _contact;
		}

		public void SetContact(SELDAREX_Database.CContact contact)
		{
			_contact = contact;
		}

		public SELDAREX_Database.CCollaborationInfos GetCollaborationInfos()
		{
			return _collaborationInfos;
		}

		public void SetCollaborationInfos(SELDAREX_Database.CCollaborationInfos collaborationInfos)
		{
			_collaborationInfos = collaborationInfos;
		}
	}
}
