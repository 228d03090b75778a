/*
 * Fetches a URL as text, an image or raw bytes and leaves the outcome in public fields for the
 * caller to poll. Every public retrieve overload starts the single KCretrieve coroutine with a
 * request-type string; callers wait for status to turn true, then read textResult, imageResult,
 * bytesResult, filename or error. A reply whose body is itself an http(s) URL is fetched once more
 * unless the type is "textnoredirect". Failures counted per instance can report the network
 * offline through KCNetwork, and an SSL-style error sets a static flag shared by all instances and
 * retries with a rewritten host.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

#pragma warning disable 0618
namespace PriviVio {
		public class KCWeb : MonoBehaviour {
				
				/// <summary>
				/// Static, so once set every later request from any instance rewrites the host;
				/// nothing here clears it.
				/// </summary>
				private static bool isOldSSL=false;
			
				public string textResult=string.Empty;
				public bool status;
				public string error;
				public Texture2D imageResult;
				public byte[] bytesResult;
				public string filename=string.Empty;
				public bool printDebug;
				public string requestedUrl=string.Empty;
				/// <summary>
				/// Consecutive failed attempts on this instance; reset to 0 on success and compared
				/// with maxerrors before reporting offline.
				/// </summary>
				public int counter;
				public int maxerrors=2;

				/// <summary>
				/// Each read creates a new GameObject with a fresh KCWeb, so keep the returned
				/// reference and call destroyInstance when finished.
				/// </summary>
				public static KCWeb Instance{get{
								return new GameObject("KCWebInstance", typeof(KCWeb)).GetComponent<KCWeb>();
						}
				}
				/// <summary>
				/// With doNotDestroy true the instance survives scene loads and so must be
				/// destroyed explicitly.
				/// </summary>
				public void retrieveText(string myURL, WWWForm form, float timeout1, float timeout2, bool doNotDestroy) {
						if (doNotDestroy) {
								DontDestroyOnLoad(this);
						}
						StartCoroutine(KCretrieve(myURL, form, timeout1, timeout2, "text"));
				}

				public void retrieveText(string myURL, WWWForm form, float timeout1, float timeout2) {
						StartCoroutine(KCretrieve(myURL, form, timeout1, timeout2, "text"));
				}
				/// <summary>
				/// The noRedirect value is not read; calling this overload is what selects the
				/// "textnoredirect" mode.
				/// </summary>
				public void retrieveText(string myURL, WWWForm form, bool noRedirect, float timeout1, float timeout2) {
						StartCoroutine(KCretrieve(myURL, form, timeout1, timeout2, "textnoredirect"));
				}
			
				public void retrieveImage(string myURL, WWWForm form, float timeout1, float timeout2, bool doNotDestroy) {
						if (doNotDestroy) {
								DontDestroyOnLoad(this);
						}
						StartCoroutine(KCretrieve(myURL, form, timeout1, timeout2, "image"));
				}

				public void retrieveImage(string myURL, WWWForm form, float timeout1, float timeout2) {
						StartCoroutine(KCretrieve(myURL, form, timeout1, timeout2, "image"));
				}

				public void retrieveBinary(string myURL, WWWForm form, float timeout1, float timeout2, bool doNotDestroy) {
						if (doNotDestroy) {
								DontDestroyOnLoad(this);
						}
						StartCoroutine(KCretrieve(myURL, form, timeout1, timeout2, "binary"));
				}

				public void retrieveBinary(string myURL, WWWForm form, float timeout1, float timeout2) {
						StartCoroutine(KCretrieve(myURL, form, timeout1, timeout2, "binary"));
				}

				public void destroyInstance() {
						Destroy(this.gameObject);
				}

				IEnumerator KCretrieve(string myURL, WWWForm form, float timeout1, float timeout2, string requestType) {
					
						if(isOldSSL)
						{
								myURL=myURL.Replace("android.appserver.example","androidssl.appserver.example");
						}
						requestedUrl=myURL;

						// Without a network the attempt ends at once: status true, results empty,
						// error set, and no request is made.
						if (!KCNetwork.KCOnline()) {
								status=true;
								imageResult=null;
								textResult=string.Empty;
								bytesResult=null;
							
							
								error="KCWEB ERROR loading page (no network)!";
								if (printDebug) {
										DebugStreamer.messages.Add("no network - error: "+error+"    myUrl"+myURL);
										Debug.Log("no network - error: "+error+"    myUrl"+myURL);
								}
						
						} else {
							
								WWW URL = null;
								if (form==null) {
										URL= new WWW(myURL);
								} else {
										URL= new WWW(myURL, form);
								}
								if (printDebug) {
										DebugStreamer.messages.Add("myUrl"+myURL+"    form = "+ form);
										Debug.Log("myUrl"+myURL+"    form = "+ form);
								}
						
						
								// Results are cleared before waiting, so a caller polling status
								// sees false until this attempt finishes.
								status=false;
								imageResult=null;
								bytesResult=null;
								textResult=string.Empty;
								filename=string.Empty;
						
							
								error=null;
						
								// A timeout of 0 means the 7-second default; timeouts are measured
								// in real time, so Time.timeScale does not stretch them.
								if (timeout1==0) {
										timeout1=7;
								}
								if (timeout2==0) {
										timeout2=7;
								}
							
								if (printDebug) {
										Debug.Log("URL: "+URL.url+"     myUrl"+myURL);
								}
						
								float myWaitTime= Time.realtimeSinceStartup;
								while (!URL.isDone&&(myWaitTime+timeout1)>Time.realtimeSinceStartup&&string.IsNullOrEmpty(URL.error)) {
										if (printDebug) {
												DebugStreamer.messages.Add("process: "+URL.progress+" myWaitTime:"+ myWaitTime+ " time:"+Time.realtimeSinceStartup+" URL.isDone: "+URL.isDone);
										}
										yield return new WaitForEndOfFrame();
								}
								if (printDebug) {
										DebugStreamer.messages.Add("URL.text: "+URL.text+" URL.error: "+URL.error+"\nURL: "+URL.url+"     myUrl"+myURL);
								}
						
								if (requestType!="textnoredirect"&&string.IsNullOrEmpty(URL.error)&&URL.isDone) {
										if (URL.text.StartsWith("https://") || URL.text.StartsWith("http://")) {
												if (!URL.text.StartsWith("http://windowsphone.com/")&&!URL.text.Contains("Not Found")&&(URL.text!=null)&&(URL.text.Length>=1)) {
														string tempUrl=URL.text.Replace("\n", string.Empty);
														URL.Dispose();
														if (form==null) {
																URL= new WWW(tempUrl);
														} else {
																URL= new WWW(tempUrl, form);
														}											
														if (printDebug) {
																Debug.Log("URL: "+URL.url+"     myUrl"+myURL);
														}		
												
														myWaitTime= Time.realtimeSinceStartup;
														while (!URL.isDone&&(myWaitTime+timeout2)>Time.realtimeSinceStartup&&(URL.error==null||URL.error==string.Empty)) {
																if (printDebug) {
																		DebugStreamer.messages.Add("process: "+URL.progress+" myWaitTime:"+ myWaitTime+ " time:"+Time.realtimeSinceStartup+" URL.isDone: "+URL.isDone);
																}
																yield return new WaitForEndOfFrame();
														}
													
												}
										}
								}
						
						
								// A timeout (not done), any error, "Not Found" in the body, a
								// missing body or a body of one character or less all count as
								// failure.
								if (!string.IsNullOrEmpty(URL.error)||!URL.isDone||(URL.text.Contains("Not Found"))||(requestType=="binary"&&(URL.bytes==null))||(requestType=="textnoredirect"&&URL.text==null)||(requestType=="text"&&URL.text==null)||(requestType=="image"&&(URL.bytes==null))||(URL.text.Length<=1)) {

										counter++;
										status=true;
										imageResult=null;
										bytesResult=null;
										textResult=string.Empty;

										error="KCWEB ERROR loading page: "+URL.error;
										if (!string.IsNullOrEmpty(URL.error))
										{if(!isOldSSL)
											{
												// Retries the whole request once with the rewritten
												// host; the flag is already set, so the retry cannot
												// loop back here.
												if(URL.error.Contains("SSLException")||URL.error.Contains("Unknown Error"))
												{
														isOldSSL=true;
														URL.Dispose();
														StartCoroutine(KCretrieve ( myURL,  form,  timeout1,  timeout2,  requestType));
														yield break;
												}		
											}
										}
										if (URL.isDone) {
												// Offline is reported only for errors containing
												// none of "30", "40" or "50" and after maxerrors
												// failures; with maxerrors 2, a second straight
												// timeout marks the network offline.
												if (!string.IsNullOrEmpty(URL.error)&&!URL.error.Contains("40")&&!URL.error.Contains("50")&&!URL.error.Contains("30")&&counter>=maxerrors) {
														KCNetwork.KCOffline();
												}
										} else {
												if (counter>=maxerrors) {
														KCNetwork.KCOffline();
												}
										}
										if (printDebug) {
												DebugStreamer.messages.Add("error: "+error+"    URL: "+URL.url+"     myUrl"+myURL);
												Debug.Log("error: "+error+"    URL: "+URL.url+"     myUrl"+myURL);
										}
								} else {
										counter=0;
										status=true;
										if (requestType=="image") {
												imageResult=URL.texture;
										}
										if (requestType=="text") {
												textResult=URL.text;
										}

										if (requestType=="textnoredirect") {
												textResult=URL.text;
										}
									
										if (requestType=="binary") {
												bytesResult=URL.bytes;
										}
									
										filename=URL.url;
										int charactersToCrop=filename.Length-(filename.LastIndexOf("/")+1);
										filename=filename.Substring(filename.LastIndexOf("/")+1, charactersToCrop);
								
								}
								// Releases the request once its results have been copied into the
								// fields.
								URL.Dispose();
						}
				} 
		}
}
#pragma warning restore 0618
