using System.Runtime.CompilerServices;

// The tests point Properties.Settings.EwsUrl at the loopback stand-in of the mail server's web service.
[assembly: InternalsVisibleTo("EWSAccess.Tests")]
