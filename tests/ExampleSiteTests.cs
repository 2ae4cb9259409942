/*
 * Starts a helper script that serves the example site on a free loopback port and polls until the
 * form page answers. The test then checks the prefilled values, posts an edited form carrying the
 * page's hidden state fields, and checks both the echoed result and the read-only view.
 * FreePortPair supplies the port, and the finally block stops the server whether or not the
 * assertions pass.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Melnovel.UILibrary.Tests
{
	public class ExampleSiteTests
	{
		/// <summary>
		/// Serves example/ in Mono's ASP.NET and loads, submits and views its form as a browser would.
		/// </summary>
		[Fact]
		public void LoadUIPutsTheFormIntoThePage()
		{
			int port = FreePortPair();
			String root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			Process serve = Process.Start(new ProcessStartInfo("bash", "example/serve " + port) { WorkingDirectory = root, UseShellExecute = false });
			try
			{
				WebClient web = new WebClient();
				String url = "http://127.0.0.1:" + port + "/Default.aspx?type=";
				String page = null;
				// Retries every 2 seconds while the server process is alive; after the 91st failed
				// attempt, or once the process has exited, the WebException propagates.
				for (int i = 0; page == null; i++)
				{
					try
					{
						page = web.DownloadString(url + "M");
					}
					catch (WebException) when (i < 90 && !serve.HasExited)
					{
						Thread.Sleep(2000);
					}
				}
				Assert.Contains("value=\"Ann\"", page);
				Assert.Contains("<option selected=\"selected\" value=\"Rome\">", page);
				Assert.Contains(">Likes tea</textarea>", page);

				NameValueCollection form = new NameValueCollection();
				// The postback reuses the view state and event validation values rendered into the
				// loaded page.
				foreach (String hidden in new String[] { "__VIEWSTATE", "__EVENTVALIDATION" })
					form.Add(hidden, Regex.Match(page, "id=\"" + hidden + "\" value=\"([^\"]*)\"").Groups[1].Value);
				form.Add("ctl01$Name", "");
				form.Add("ctl01$City", "Lima");
				form.Add("ctl01$Note", "Tea");
				form.Add("ctl01$Save", "Save");
				page = Encoding.UTF8.GetString(web.UploadValues(url + "M", form));
				// After "Modify" there must be exactly three Key=[value] pairs, so the empty Name
				// shows as Name=[].
				Assert.Matches("<span id=\"Result\">Modify( \\w+=\\[[^]]*\\]){3}</span>", page);
				Assert.Contains(" Name=[]", page);
				Assert.Contains(" City=[Lima]", page);
				Assert.Contains(" Note=[Tea]", page);

				page = web.DownloadString(url + "V");
				// In V mode all three fields render disabled and no Save button is emitted.
				Assert.Equal(3, Regex.Matches(page, "disabled=\"disabled\"").Count);
				Assert.DoesNotContain("$Save", page);
			}
			finally
			{
				// Sends SIGTERM to the script, then waits up to 30 seconds for it to end.
				Process.Start("kill", "-TERM " + serve.Id).WaitForExit();
				serve.WaitForExit(30000);
			}
		}

		static int FreePortPair()
		{
			while (true)
			{
				// Port 0 lets the OS choose a free port; the loop retries until the following port
				// can also be bound.
				TcpListener first = new TcpListener(IPAddress.Loopback, 0);
				first.Start();
				int port = ((IPEndPoint)first.LocalEndpoint).Port;
				TcpListener second = new TcpListener(IPAddress.Loopback, port + 1);
				try
				{
					second.Start();
					second.Stop();
					return port;
				}
				catch (SocketException)
				{
				}
				finally
				{
					first.Stop();
				}
			}
		}
	}
}
