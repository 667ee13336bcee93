/*
 * Category filter that reads semicolon-separated allow and deny lists from the local-machine
 * registry and answers membership checks against them; the constructor loads them once, and
 * ReloadSettings can refresh them later.
 */
using System;
using IXLAVO.Util;
using Microsoft.Win32;

using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Annotations
{
internal class RegistryCategoryFilter
	: IXLAVO.Logging.ICategoryFilter {

	private const string LogKeyPath = "Software\\DorteVio\\Integriti\\Log";
	private HashSet<string> m_whitelist = new HashSet<string>();
	private HashSet<string> m_denylist = new HashSet<string>();

	public RegistryCategoryFilter() {
		ReloadSettings();
	}

	public void ReloadSettings() {		

		// An empty string is passed as the default for each list value.
		var whitelist = (string)RegistryHelper.GetValueSetDefault(Registry.LocalMachine, LogKeyPath, "logWhitelist", "");
		var denylist = (string)RegistryHelper.GetValueSetDefault(Registry.LocalMachine, LogKeyPath, "logDenylist", "");

		// The sets are rebuilt and swapped in rather than cleared. For example, "Net;;Db" yields
		// {"Net","Db"}, and matching is case-sensitive.
		m_whitelist = new HashSet<string>(whitelist.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
		m_denylist = new HashSet<string>(denylist.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
	}

	public bool AlwaysAllow(string category) { return m_whitelist.Contains(category); }
	public bool AlwaysBlock(string category) { return m_denylist.Contains(category); }
}
}
