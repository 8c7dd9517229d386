// Stand-in for the mail client and its MAPI (the *.Component.Outlook.Native and
// *.Engine.Component.Outlook namespaces), a host that is not rebuilt: its version, the mail profiles,
// their e-mail accounts, mailboxes and shared mailbox stores are read from MailProfiles.xml, which
// ships beside this library. A profile that is not there fails to log on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ReliefJet.Engine.Component.Outlook;

namespace ReliefJet.Component.Outlook.Native
{
	public enum OutlookVersion
	{
	}

	public static class OutlookLogon
	{
		public static OutlookVersion GetOutlookVersion()
		{
			return (OutlookVersion)(int)Logon.Load().Attribute("version");
		}
	}
}

namespace ReliefJet.Engine.Component.Outlook
{
	public static class OutlookExecutor
	{
		public static readonly Logon Logon = new Logon();
	}

	public sealed class MailStore
	{
		internal MailStore(XElement element)
		{
			Name = (string)element.Attribute("name");
			Owner = (string)element.Attribute("owner");
			Address = (string)element.Attribute("address");
			Kind = (string)element.Attribute("kind");
		}

		public string Name { get; private set; }

		public string Owner { get; private set; }

		public string Address { get; private set; }

		public string Kind { get; private set; }
	}

	/// <summary>The logon to one mail profile.</summary>
	public sealed class Logon : IDisposable
	{
		private XElement profiles;

		private XElement profile;

		public List<string> Profiles { get; private set; }

		public string[] EmailAccounts
		{
			get { return Items("account").Select(account => account.Value).ToArray(); }
		}

		/// <summary>The profile's own mailboxes.</summary>
		public MailStore[] Mailboxes
		{
			get { return Items("mailbox").Select(mailbox => new MailStore(mailbox)).ToArray(); }
		}

		public MailStore[] SharedStores
		{
			get { return Items("store").Select(store => new MailStore(store)).ToArray(); }
		}

		public void InitializeMAPI()
		{
			profiles = Load();
			Profiles = profiles.Elements("profile").Select(element => (string)element.Attribute("name")).ToList();
		}

		public bool Initialize(string name)
		{
			profile = profiles.Elements("profile").FirstOrDefault(element => (string)element.Attribute("name") == name);
			return profile != null;
		}

		void IDisposable.Dispose()
		{
			profile = null;
		}

		internal static XElement Load()
		{
			return XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MailProfiles.xml"));
		}

		private IEnumerable<XElement> Items(string name)
		{
			return profile == null ? Enumerable.Empty<XElement>() : profile.Elements(name);
		}
	}
}
