/*
 * Keeps the settings and working state that pair a SelraLin_V3 source with a SelraLin_V4 target.
 * The constructor records both server addresses, the V3 login, a contact-merging flag and two name
 * filters. The list and array fields are left null for other members of this partial class to
 * fill.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.ServiceModel;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using CalviNia.Properties;
using CalviNia.SelraLin_V3;
using CalviNia.SelraLin_V4;
using CApplication = CalviNia.SelraLin_V4.CApplication;
using CCallGroup = CalviNia.SelraLin_V3.CCallGroup;
using CCallGroupMember = CalviNia.SelraLin_V3.CCallGroupMember;
using CCallGroupSupervisor = CalviNia.SelraLin_V3.CCallGroupSupervisor;
using CCompany = CalviNia.SelraLin_V3.CCompany;
using CContact = CalviNia.SelraLin_V4.CContact;
using CContactInfo = CalviNia.SelraLin_V4.CContactInfo;
using CDirectory = CalviNia.SelraLin_V4.CDirectory;
using CDomain = CalviNia.SelraLin_V4.CDomain;
using CGroup = CalviNia.SelraLin_V4.CGroup;
using CGroupMembership = CalviNia.SelraLin_V3.CGroupMembership;
using CGroupPhoneQueue = CalviNia.SelraLin_V4.CGroupPhoneQueue;
using CGroupSupervisor = CalviNia.SelraLin_V3.CGroupSupervisor;
using CImportUsersCustomField = CalviNia.SelraLin_V3.CImportUsersCustomField;
using CImportUsersOptions = CalviNia.SelraLin_V3.CImportUsersOptions;
using CIntercomGroup = CalviNia.SelraLin_V4.CIntercomGroup;
using CIntercomGroupDest = CalviNia.SelraLin_V4.CIntercomGroupDest;
using CIntercomGroupMember = CalviNia.SelraLin_V4.CIntercomGroupMember;
using CMailGroup = CalviNia.SelraLin_V4.CMailGroup;
using CMailGroupMember = CalviNia.SelraLin_V4.CMailGroupMember;
using CMobileNumber = CalviNia.SelraLin_V4.CMobileNumber;
using CPager = CalviNia.SelraLin_V4.CPager;
using CPbxLink = CalviNia.SelraLin_V4.CPbxLink;
using CPbxType = CalviNia.SelraLin_V4.CPbxType;
using CPhone = CalviNia.SelraLin_V4.CPhone;
using CPhoneQueue = CalviNia.SelraLin_V4.CPhoneQueue;
using CPhoneQueueMember = CalviNia.SelraLin_V4.CPhoneQueueMember;
using CPhoneQueueSupervisor = CalviNia.SelraLin_V3.CPhoneQueueSupervisor;
using CSystemType = CalviNia.SelraLin_V3.CSystemType;
using CVoicemail = CalviNia.SelraLin_V4.CVoicemail;
using EDirectoryServerType = CalviNia.SelraLin_V4.EDirectoryServerType;
using EPhoneLabel = CalviNia.SelraLin_V4.EPhoneLabel;
using EPhoneType = CalviNia.SelraLin_V4.EPhoneType;
using PbxLinkConfigAdministrator = CalviNia.SelraLin_V3.PbxLinkConfigAdministrator;

namespace CalviNia {
	public partial class CMigration {
		/// <summary>
		/// The owning form is kept only as a reference; the constructor does nothing else with it.
		/// </summary>
		private FormMain _form;
		/// <summary>
		/// None of these V4 collections is created by the constructor, so each stays null until it
		/// is assigned elsewhere in the class.
		/// </summary>
		private List<CalviNia.SelraLin_V4.CCompany> _companies;
		private List<CDomain> _domains;
		private List<CApplication> _applications;
		private List<CIntercomGroup> _intercomGroups;
		private List<CPhoneQueue> _phoneQueues;
		private List<CGroup> _groups;
		private List<CContact> _users;
		private List<CDirectory> _directories;
		private List<CDirectory> _usersImports;
		private List<CContact> _contacts;
		private List<CPbxLink> _pbxLinks;
		/// <summary>
		/// V3 applications are held as an array, unlike the V4 data, which is held in lists.
		/// </summary>
		private CalviNia.SelraLin_V3.CApplication[] _applications_V3;
		private string _server_V3;
		private string _username_V3;
		private string _password_V3;
		/// <summary>
		/// For V4 only a server string is kept; no V4 username or password is stored here.
		/// </summary>
		private string _server_V4;
		private bool _mergeContacts;
		/// <summary>
		/// Holds the normalized form of the caller's filter text, as produced in the constructor.
		/// </summary>
		private string _companiesToMigrate;
		private string _domainsToMigrate;

		/// <summary>
		/// Stores its arguments unchanged except the two filters. companiesToMigrate and
		/// domainsToMigrate must not be null, because Replace is called on them directly and would
		/// throw a NullReferenceException.
		/// </summary>
		public CMigration(FormMain form, string server_V3, string username_V3, string password_V3, string server_V4, bool mergeContacts, string companiesToMigrate, string domainsToMigrate) {
			_form = form;
			_server_V3 = server_V3;
			_username_V3 = username_V3;
			_password_V3 = password_V3;
			_server_V4 = server_V4;
			_mergeContacts = mergeContacts;
			// Asterisks are stripped, semicolons become commas and the text is lower-cased with
			// the current culture, so "Acme*;Beta" becomes "acme,beta".
			_companiesToMigrate = companiesToMigrate.Replace("*", "").Replace(";", ",").ToLower();
			_domainsToMigrate = domainsToMigrate.Replace("*", "").Replace(";", ",").ToLower();
		}
	}
}
