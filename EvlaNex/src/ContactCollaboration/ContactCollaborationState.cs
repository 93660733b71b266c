/*
 * Pairs one contact with its collaboration infos in two independent fields; each getter returns
 * what its matching setter last stored, and nothing here checks that the two belong together.
 */
namespace ContactCollaboration
{
	internal class ContactCollaborationState
	{
		private TWS_Database.CContact _contact;
		private TWS_Database.CCollaborationInfos _collaborationInfos;

		public TWS_Database.CContact GetContact()
		{
			return _contact;
		}

		public void SetContact(TWS_Database.CContact contact)
		{
			_contact = contact;
		}

		public TWS_Database.CCollaborationInfos GetCollaborationInfos()
		{
			return _collaborationInfos;
		}

		public void SetCollaborationInfos(TWS_Database.CCollaborationInfos collaborationInfos)
		{
			_collaborationInfos = collaborationInfos;
		}
	}
}
