/*
 * Runs KCWeb against a local HttpListener on one free port. A second free port is never opened, so
 * every connection to it fails. The test goes in order: a followed text, survival across a scene
 * load, a form post, raw text, an image, binary data, a 404, and finally enough failed connections
 * to mark the network offline.
 */
using System.Net;
using System.Net.Sockets;
using PriviVio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class KCWebTests {
	[Fact]
	public void KCWebFetchesEachKindThenGoesOffline() {
		string site = "http://127.0.0.1:" + FreePort() + "/", closed = "http://127.0.0.1:" + FreePort() + "/";
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(site);
		listener.Start();
		string posted = null;
		Task.Run(async () => {
			while (true) {
				HttpListenerContext context = await listener.GetContextAsync();
				posted = new StreamReader(context.Request.InputStream).ReadToEnd();
				// a.txt answers with the address of b.txt, /missing answers with status 404, and
				// any other path answers with the text "page b". The variable posted keeps the
				// body of the latest request.
				byte[] body = System.Text.Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/a.txt" ? site + "b.txt" : "page b");
				context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
				context.Response.OutputStream.Write(body);
				context.Response.Close();
			}
		});

		KCWeb web = Fetch(w => { w.printDebug = true; w.retrieveText(site + "a.txt", null, 0, 0, true); });
		// The expected text and filename are those of b.txt, so the address that a.txt returned
		// was fetched in turn.
		Assert.Equal(("page b", "b.txt", null), (web.textResult, web.filename, web.error));
		Assert.Contains(DebugStreamer.messages, m => m.Contains("myUrl" + site + "a.txt"));
		SceneManager.LoadScene("Next");
		Engine.Frame();
		Assert.True(web);
		web.destroyInstance();
		Engine.Frame();
		Assert.False(web);

		WWWForm form = new WWWForm();
		form.AddField("score", "7");
		Assert.Equal("page b", Fetch(w => w.retrieveText(site + "a.txt", form, 0, 5)).textResult);
		Assert.Equal("score=7", posted);
		// With the bool third argument, the expected text is a.txt's own answer, and the address
		// it contains is not fetched.
		Assert.Equal(site + "b.txt", Fetch(w => w.retrieveText(site + "a.txt", null, true, 0, 5)).textResult);
		Assert.NotNull(Fetch(w => w.retrieveImage(site + "b.txt", null, 0, 5)).imageResult);
		Assert.Equal("page b"u8.ToArray(), Fetch(w => w.retrieveBinary(site + "b.txt", null, 0, 5)).bytesResult);

		KCWeb missing = Fetch(w => w.retrieveText(site + "missing", null, 0, 5));
		// The listener sends "page b" along with the 404, yet the expected text is empty. The
		// error carries UnityWebRequest's status code and reason phrase.
		Assert.Equal(("KCWEB ERROR loading page: 404 Not Found", ""), (missing.error, missing.textResult));
		Assert.True(KCNetwork.KCOnline());

		KCWeb unreachable = KCWeb.Instance;
		for (int i = 0; i < unreachable.maxerrors; i++)
			Fetch(w => w.retrieveText(closed, null, 0, 5), unreachable);
		Assert.False(KCNetwork.KCOnline());
		Assert.Equal("KCWEB ERROR loading page (no network)!", Fetch(w => w.retrieveText(site + "a.txt", null, 0, 5)).error);
		listener.Stop();
	}

	static KCWeb Fetch(Action<KCWeb> start, KCWeb web = null) {
		web ??= KCWeb.Instance;
		start(web);
		// Sleeping between frames gives the HttpClient task time to finish. The ten-second limit
		// ends the loop, so the assertion below fails instead of the test hanging.
		for (DateTime begun = DateTime.Now; !web.status && DateTime.Now - begun < TimeSpan.FromSeconds(10); Thread.Sleep(5))
			Engine.Frame();
		Assert.True(web.status);
		return web;
	}

	static int FreePort() {
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		return port;
	}
}
