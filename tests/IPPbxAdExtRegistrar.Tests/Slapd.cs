// Test helper: a private OpenLDAP slapd on 127.0.0.1 holding a configuration partition with the
// display specifiers the registrar reads and writes, and a copy of IpPbxAdExtConfig.exe pointed at it.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Builds a private schema, a root DSE and an LDIF from the seed lines, and loads them with
/// slapadd. It then starts slapd on a free loopback port and copies the program with a config
/// pointed at that port. Dispose stops slapd and deletes the directory.
/// </summary>
sealed class Slapd : IDisposable
{
	const string Oid = "2.25.109650354937207570011698523266826659864";
	public const string Specs = "CN=DisplaySpecifiers,CN=Configuration,DC=adext,DC=test";
	/// <summary>
	/// A new directory for each instance keeps parallel runs apart.
	/// </summary>
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "adext-" + Guid.NewGuid().ToString("N"));
	readonly int port;
	readonly Process server;

	// seed: "language/object/attribute: value" lines added to the display specifiers.
	public Slapd(params string[] seed)
	{
		Directory.CreateDirectory(Path.Combine(Dir, "db"));
		// A free port is found by binding to 0 and then released for slapd to take.
		var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
		// With caseIgnoreMatch, the server compares these string values without regard to case.
		string str = "EQUALITY caseIgnoreMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15";
		File.WriteAllLines(F("adext.schema"), new[] {
			$"attributetype ( {Oid}.1.1 NAME 'configurationNamingContext' EQUALITY distinguishedNameMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.12 SINGLE-VALUE )",
			$"attributetype ( {Oid}.1.2 NAME 'adminContextMenu' {str} )",
			$"attributetype ( {Oid}.1.3 NAME 'adminPropertyPages' {str} )",
			$"attributetype ( {Oid}.1.4 NAME 'createWizardExt' {str} )",
			$"attributetype ( {Oid}.1.5 NAME 'dsUIAdminNotification' {str} )",
			$"objectclass ( {Oid}.2.1 NAME 'container' SUP top STRUCTURAL MUST cn )",
			$"objectclass ( {Oid}.2.2 NAME 'displaySpecifier' SUP top STRUCTURAL MUST cn MAY ( adminContextMenu $ adminPropertyPages $ createWizardExt ) )",
			$"objectclass ( {Oid}.2.3 NAME 'dSUISettings' SUP top STRUCTURAL MUST cn MAY dsUIAdminNotification )" });
		// The root DSE names the configuration partition, so a read of the root finds where the
		// display specifiers live.
		File.WriteAllText(F("rootdse.ldif"), "dn:\nconfigurationNamingContext: CN=Configuration,DC=adext,DC=test\n");
		// Anonymous updates and write access for everyone let the program and ldapsearch work
		// without credentials.
		File.WriteAllText(F("slapd.conf"), $"include /etc/ldap/schema/core.schema\ninclude {F("adext.schema")}\nmodulepath /usr/lib/ldap\nmoduleload back_mdb\n" +
			$"rootDSE {F("rootdse.ldif")}\nallow update_anon\ndatabase mdb\nsuffix \"CN=Configuration,DC=adext,DC=test\"\n" +
			$"directory {F("db")}\naccess to * by * write\n");
		string ldif = "dn: CN=Configuration,DC=adext,DC=test\nobjectClass: container\n\ndn: " + Specs + "\nobjectClass: container\n\n";
		foreach (var lang in new[] { "409", "407" })
		{
			// Each language gets a container holding the five specifier entries. Names starting
			// with DS take the settings class, and all others take displaySpecifier.
			ldif += $"dn: CN={lang},{Specs}\nobjectClass: container\n\n";
			foreach (var ds in new[] { "user-Display", "container-Display", "organizationalUnit-Display", "domainDNS-Display", "DS-UI-Default-Settings" })
				ldif += $"dn: CN={ds},CN={lang},{Specs}\nobjectClass: {(ds.StartsWith("DS") ? "dSUISettings" : "displaySpecifier")}\n" +
					string.Concat(seed.Where(v => v.StartsWith(lang + "/" + ds + "/")).Select(v => v.Substring(lang.Length + ds.Length + 2) + "\n")) + "\n";
		}
		// Each seed line goes to its entry with the "language/object/" prefix removed, so
		// "409/user-Display/adminPropertyPages: 1,x" becomes "adminPropertyPages: 1,x".
		File.WriteAllText(F("data.ldif"), ldif);
		// slapadd loads the data offline, which is why it runs before the server starts.
		Exec("/usr/sbin/slapadd", $"-f {F("slapd.conf")} -l {F("data.ldif")}");
		server = Process.Start(new ProcessStartInfo("/usr/sbin/slapd", $"-d 0 -f {F("slapd.conf")} -h ldap://127.0.0.1:{port}/") { UseShellExecute = false });
		// The server is polled for up to 100 × 50 ms, or five seconds, until it accepts
		// connections.
		for (int i = 0; !Listening() && i < 100; i++) Thread.Sleep(50);
		foreach (var f in new[] { "IpPbxAdExtConfig.exe", "IPPbxAdExtRegistrar.dll" })
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), F(f));
		File.WriteAllText(F("IpPbxAdExtConfig.exe.config"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IpPbxAdExtConfig.exe.config"))
			.Replace("\"127.0.0.1:389\"", $"\"127.0.0.1:{port}\""));
	}

	/// <summary>
	/// Every file this helper writes or copies lives in Dir.
	/// </summary>
	string F(string name) => Path.Combine(Dir, name);

	bool Listening()
	{
		// A completed connection means slapd is listening, and a SocketException means it is not
		// yet.
		try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; }
	}

	// Runs the program on a terminal (its y/n question reads one key), answering with key.
	public string Run(string args, string key = "y") => Exec("script", $"-qec \"mono IpPbxAdExtConfig.exe {args}\" /dev/null", key);

	// Every value of the display specifiers, one "attribute: value" line each.
	public string Values() => Exec("ldapsearch", $"-x -LLL -o ldif-wrap=no -H ldap://127.0.0.1:{port}/ -b {Specs} createWizardExt adminPropertyPages dsUIAdminNotification adminContextMenu");

	/// <summary>
	/// Input is written and stdin closed first, so a program that reads it sees end of input.
	/// Stderr is read asynchronously while stdout is read, so neither pipe can fill and block the
	/// process. The returned text is stdout followed by stderr.
	/// </summary>
	string Exec(string file, string args, string input = "")
	{
		var psi = new ProcessStartInfo(file, args) { WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		using (var p = Process.Start(psi))
		{
			p.StandardInput.Write(input); p.StandardInput.Close();
			var err = p.StandardError.ReadToEndAsync();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output + err.Result;
		}
	}

	public void Dispose()
	{
		// slapd runs until it is killed, and it is waited for before the directory is removed.
		server.Kill();
		server.WaitForExit();
		server.Dispose();
		// A directory that cannot be deleted is left behind rather than failing the test.
		try { Directory.Delete(Dir, true); } catch (IOException) { }
	}
}
