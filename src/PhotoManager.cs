/*
 * Loads, caches and uploads photos for the game's UI. GetPhoto looks a name up first in an
 * in-memory dictionary for each photo kind, then in the disk cache under
 * Application.temporaryCachePath, then builds a server URL, and passes misses to Download.
 * Download writes http results to disk, stores the texture in memory and assigns it to the target
 * UITexture. Uploads start from the gallery callback and go through GetCropImageFromDevice and
 * UploadPhoto to the Upload coroutine, which posts the image. Upload then either finishes at once
 * or parks the result in the saving fields until UploadCheckComplete saves it and deletes the
 * replaced photo. Profile and club textures are capped by a least-recently-used list, while the
 * other kinds are kept without a limit.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class PhotoManager : MonoBehaviour
{
		/// <summary>
		/// Pending uploads and downloads. Each enqueue call dequeues the head at once and starts
		/// its coroutine, so several transfers can be in flight together.
		/// </summary>
		private List<UploadPhotoObject> listUpload;
		private List<DownloadPhotoObject> listDownload;
	
		/// <summary>
		/// Memory cache of profile textures keyed by photo name. listPhotoRef orders the same keys
		/// from least to most recently used, and UpdateListPhotoRef keeps the two in step.
		/// </summary>
		private Dictionary<string, Texture> dicPhotoList = new Dictionary<string, Texture>();
		private List<string> listPhotoRef = new List<string>();
		/// <summary>
		/// Once listPhotoRef grows past limitCountMax, the oldest entries are destroyed until
		/// limitCountMin plus one remain: for example, 201 entries drop by 50 to 151.
		/// </summary>
		private int limitCountMin = 150;
		private int limitCountMax = 200;
	
		/// <summary>
		/// Same scheme for club photos: 151 entries drop by 50 to 101.
		/// </summary>
		private Dictionary<string, Texture> dicClubPhotoList = new Dictionary<string, Texture>();
		private List<string> listClubPhotoRef = new List<string>();
		private int limitClubCountMin = 100;
		private int limitClubCountMax = 150;
	
		/// <summary>
		/// Caches for photo kinds 2 to 5. They have no reference list and nothing in this class
		/// removes entries from them.
		/// </summary>
		private Dictionary<string, Texture> dicMusicThumbnailList = new Dictionary<string, Texture>();
		private Dictionary<string, Texture> dicVoteSingerPhotoList = new Dictionary<string, Texture>();
		private Dictionary<string, Texture> dicEventBannerList = new Dictionary<string, Texture>();
		private Dictionary<string, Texture> dicDailyRewardList = new Dictionary<string, Texture>();
	
		/// <summary>
		/// Placeholder textures, replaced in Start by assets from Resources. Index 0 holds the
		/// nophoto_boy image and index 1 the nophoto_girl image.
		/// </summary>
		private Texture[] texNophoto = new Texture[2];
		private Texture texNoClubPhoto = new Texture();
		private Texture texNoMusicThumbnail = new Texture();
		private Texture texNoVoteSingerPhoto = new Texture();
	
		/// <summary>
		/// One upload waiting for server confirmation, set by UploadComplete and read by
		/// UploadCheckComplete. If a second upload completes before the check, its values overwrite
		/// these.
		/// </summary>
		private byte[] savingImg;
		private int savingSlot;
		private string savingName;
		private int savingType;
		private string deleteName;
	
		/// <summary>
		/// Slot and kind of the gallery request in flight. They are kept across the native round
		/// trip because GetImageFromDeviceComplete receives only a path.
		/// </summary>
		private int nativeSlot;
		private int nativeType;
	
		/// <summary>
		/// Set by StartIndicator, cleared by StopIndicator and exposed through IsProcessing.
		/// </summary>
		private bool isProcessing;

		/// <summary>
		/// The photo kind GetPhoto takes as _type (3 is a vote singer, 5 a daily reward).
		/// </summary>
		public enum TYPE {
				PROFILE = 0,
				CLUB = 1,
				MUSIC_THUMBNAIL = 2,
				IMAGE = 4,
		}
	
		/// <summary>
		/// PhotoManager instance variable
		/// </summary>
		/// <value>The instance.</value>
		private static PhotoManager _instance = null;
		/// <summary>
		/// Returns the instance set by the first Awake, or null with a log line if none has run
		/// yet.
		/// </summary>
		public static PhotoManager instance {
				get {
						if (_instance == null) {
								Debug.Log ("PhotoManager is null.");
						}
			
						return _instance;
				}
		}
	
		/// <summary>
		/// Awake this instance
		/// </summary>
		void Awake ()
		{
				// The first PhotoManager becomes the instance and survives scene loads; any later
				// copy destroys its own GameObject.
				if (_instance == null) {
						_instance = this;
						DontDestroyOnLoad (this);
				} else {
						Destroy (gameObject);
				}
		}
	
		/// <summary>
		/// Use this for initialization
		/// </summary>
		void Start ()
		{
				texNophoto [0] = Resources.Load ("Images/nophoto_boy") as Texture;
				texNophoto [1] = Resources.Load ("Images/nophoto_girl") as Texture;
				texNoClubPhoto = Resources.Load ("Images/nophoto_club") as Texture;
				texNoMusicThumbnail = Resources.Load ("Images/music_thumbnail") as Texture;
				texNoVoteSingerPhoto = Resources.Load ("Images/nophoto_vote") as Texture;
	
				savingImg = null;
				savingSlot = 0;
				savingName = string.Empty;
				savingType = 0;
	
				nativeSlot = 0;
				nativeType = 0;
		
				// The queues are created here rather than at declaration, so UploadPhoto or
				// DownloadPhoto called before Start would find them null.
				if (listUpload == null) {
						listUpload = new List<UploadPhotoObject> ();
				}
				if (listDownload == null) {
						listDownload = new List<DownloadPhotoObject> ();
				}
		}
			
		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update ()
		{
		}
	
		IEnumerator LoadIndicator ()
		{
				// Shows the platform's native spinner. The coroutine ends after one yield, but the
				// spinner stays up until StopIndicator.
				Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator ();
				yield return new WaitForSeconds (0f);
		}
	
		public void StartIndicator ()
		{
				// The touch block keeps the UI from taking input while a transfer runs.
				if (PopupManager.instance != null) {
						PopupManager.instance.SetActiveTouchBlock (true);
				}
		
				// Started by name so that StopCoroutine with the same string in StopIndicator can
				// stop it; the string overload only stops coroutines that were started by name.
				StartCoroutine ("LoadIndicator");
			
				isProcessing = true;
		
				Debug.Log ("[Upload] StartIndicator & TouchBlock ==>>");
		}
	
		public void StopIndicator ()
		{
				if (PopupManager.instance != null) {
						PopupManager.instance.SetActiveTouchBlock (false);
				}
		
				StopCoroutine ("LoadIndicator");
				
				Handheld.StopActivityIndicator ();
			
				isProcessing = false;
		
				Debug.Log ("<<== [Upload] StopIndicator & TouchBlock");
		}
	
		public bool IsProcessing ()
		{
				return isProcessing;
		}
	
		/// <summary>
		/// Gets the local image file 
		/// </summary>
		public void OpenGalleryOfDevice (int slot, int type)
		{
				// Stored for GetImageFromDeviceComplete, which reads them when the cropped image's
				// path arrives.
				nativeSlot = slot;
				nativeType = type;
			
				// 이미지 연동 팝업
				NativeManager.instance.MyPhotoCropRequest ();
		}
	
		/// <summary>
		/// Gets the image from device complete.
		/// </summary>
		public void GetImageFromDeviceComplete (string path)
		{
				string _fileURL = string.Empty;
				if (Application.platform == RuntimePlatform.Android) {
						_fileURL = "file://" + path;
				} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
						_fileURL = "file://" + path;
				}
				StartCoroutine (GetCropImageFromDevice (_fileURL, nativeSlot, nativeType));
		}
	
		/// <summary>
		/// Gets the image from device fail.
		/// </summary>
		public void GetImageFromDeviceFail ()
		{
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [15]);
		}
	
		/// <summary>
		/// Reads the cropped image and uploads it. For a profile (type 0), the name of the photo
		/// now in the chosen slot (1 to 4) is sent as the one to delete, and any other slot leaves
		/// it empty. A club photo (type 1) replaces GAME_DATA.club_photo. Images of other types are
		/// read but not uploaded.
		/// </summary>
		IEnumerator GetCropImageFromDevice (string url, int slot, int type)
		{
				WWW www = new WWW (url);
				yield return www;
				if (www.error != null) {
						Debug.LogError (string.Format ("{0}:{1}", url, www.error));
				} else if (www.isDone && www.bytes.Length > 0) {
			
						byte[] photo = www.bytes;
						if (type == 0) {
								string delete_photo = string.Empty;
								switch (slot) {
								case 1:
										delete_photo = Raldavik.GAME_DATA.photo;
										break;
								case 2:
										delete_photo = Raldavik.GAME_DATA.photo2;
										break;
								case 3:
										delete_photo = Raldavik.GAME_DATA.photo3;
										break;
								case 4:
										delete_photo = Raldavik.GAME_DATA.photo4;
										break;
								}
								UploadPhoto ("profile_upload", Raldavik.ACCOUNT_DATA.GetSnsId (), slot.ToString (), photo, delete_photo, type);
						} else if (type == 1) {
								string delete_photo = Raldavik.GAME_DATA.club_photo;
								UploadPhoto ("club_upload", Raldavik.ACCOUNT_DATA.GetSnsId (), slot.ToString (), photo, delete_photo, type);
						}
				}
		}
	
		/// <summary>
		/// Moves name to the most-recent end of listPhotoRef, then trims from the front. Each front
		/// key is in dicPhotoList because Download adds the texture before calling this, and
		/// GetPhoto calls it only on a cache hit.
		/// </summary>
		private void UpdateListPhotoRef (string name)
		{
				if (listPhotoRef.Contains (name)) {
						listPhotoRef.Remove (name);
				}
				listPhotoRef.Add (name);
		
				if (listPhotoRef.Count > limitCountMax) {
						int num = limitCountMax - limitCountMin;
			
						// Each pass destroys the oldest texture and drops it from both the
						// dictionary and the list.
						for (int i = 0; i < num; ++i) {
								Texture tex = dicPhotoList [listPhotoRef [0]];
								DestroyImmediate (tex);
								dicPhotoList.Remove (listPhotoRef [0]);
								listPhotoRef.RemoveAt (0);
						}
				}
		}
	
		/// <summary>
		/// Club counterpart of UpdateListPhotoRef, with limits 150 and 100.
		/// </summary>
		private void UpdateListClubPhotoRef (string name)
		{
				if (listClubPhotoRef.Contains (name)) {
						listClubPhotoRef.Remove (name);
				}
				listClubPhotoRef.Add (name);
		
				if (listClubPhotoRef.Count > limitClubCountMax) {
						int num = limitClubCountMax - limitClubCountMin;
			
						for (int i = 0; i < num; ++i) {
								Texture tex = dicClubPhotoList [listClubPhotoRef [0]];
								DestroyImmediate (tex);
								dicClubPhotoList.Remove (listClubPhotoRef [0]);
								listClubPhotoRef.RemoveAt (0);
						}
				}
		}
	
		/// <summary>
		/// gender is 1 or 2 and is shifted to the 0-based texNophoto index, so any other value is
		/// out of range.
		/// </summary>
		public Texture GetDefaultPhoto (int gender)
		{
				return texNophoto [gender - 1];
		}
	
		public Texture GetDefaultClubPhoto ()
		{
				return texNoClubPhoto;
		}
	
		public Texture GetDefaultMusicThumbnail ()
		{
				return texNoMusicThumbnail;
		}
	
		public Texture GetDefaultVoteSingerPhoto ()
		{
				return texNoVoteSingerPhoto;
		}
	
		///////////////////////////////////////////////////////////
		public void UploadPhoto (string _cmd, string _sns_id, string _photo_no, byte[] _photo, string _delete_photo, int _type)
		{
				// _photo_no is the slot as text; UploadComplete parses it back with int.Parse.
				UploadPhotoObject uploadObj = new UploadPhotoObject (_cmd, _sns_id, _photo_no, _photo, _delete_photo, _type);
				listUpload.Add (uploadObj);
		
				NextUpload ();
		}
	
		private void NextUpload ()
		{
				// NextUpload runs both on enqueue and at the end of each Upload, so this empty
				// check is the usual way it stops.
				if (listUpload.Count <= 0) {
						return;
				}
		
				UploadPhotoObject uploadObj = listUpload [0];
				listUpload.Remove (uploadObj);
		
				StartCoroutine (Upload (uploadObj));
		}

		public void DownloadPhoto (string _url, string _photoname, UITexture _texture)
		{
				DownloadPhoto (_url, _photoname, _texture, 0);
		}

		public void DownloadPhoto (string _url, string _photoname, UITexture _texture, int _type)
		{
				DownloadPhotoObject downloadObj = new DownloadPhotoObject (_url, _photoname, _texture, _type);
				listDownload.Add (downloadObj);
		
				NextDownload ();
		}
	
		private void NextDownload ()
		{
				if (listDownload.Count <= 0) {
						return;
				}
		
				DownloadPhotoObject downloadObj = listDownload [0];
				listDownload.Remove (downloadObj);
		
				StartCoroutine (Download (downloadObj));
		}
	
		/// <summary>
		/// Upload the specified photo request.
		/// </summary>
		/// <param name="up">Upload request (cmd: profile_upload or club_upload).</param>
		IEnumerator Upload (UploadPhotoObject up)
		{
				WWWForm form = new WWWForm ();
				form.AddField ("cmd", up.cmd);
				form.AddField ("sns_id", up.sns_id);
				form.AddField ("photo_no", up.photo_no);
				// The file part is named from sns_id and photo_no: for example, id abc and slot 2
				// give abc_2.jpg.
				form.AddBinaryData ("photo", up.photo, string.Format ("{0}_{1}.jpg", up.sns_id, up.photo_no));
		
				StartIndicator ();
		
				WWW www = new WWW (Raldavik.SERVER_URL.photo_up, form);
				yield return www;
				if (www.error != null) {
						Debug.LogError (www.error);
						UploadError (0);
				} else if (www.isDone) {
						string result = www.text;
			
						StoC_PhotoUpload res = null;
						// A response that is not valid JSON leaves res null and is reported like a
						// transport failure, with error code 0.
						try {
								res = JsonReader.Deserialize<StoC_PhotoUpload> (result);
						} catch (Exception) {
						}
						if (res == null || res.error_code != 0) {
								UploadError (res == null ? 0 : res.error_code);
						} else {
								UploadComplete (up, res.fileName);
						}
				}
		
				// Reached after each of the outcomes above, so the indicator and touch block are
				// released before the next queued upload starts.
				StopIndicator ();
		
				NextUpload ();
		}
	
		private void UploadComplete (UploadPhotoObject up, string photoPath)
		{
				// A profile upload during login is final at once. In other scenes the server must
				// first accept the edit, so the result is parked in the saving fields and finished
				// by UploadCheckComplete. Club uploads are handled only inside the club scene: on
				// the home page they go through the same confirmation, and on the create page they
				// are saved and passed to the CreatController on the ClubCreat object.
				if (up.type == 0) {
						if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.LOGIN) {
								SavePhotoFile (photoPath, up.photo, up.type);
								PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [16]);
								NewProfileScript.instance.RegisterProfilePhoto (photoPath);
						} else {
								savingImg = up.photo;
								savingSlot = int.Parse (up.photo_no);
								savingName = photoPath;
								savingType = up.type;
								deleteName = up.delete_photo;
			
								NetworkManager.instance.GetProfilePhotoEdit (savingName, savingSlot);
						}
				} else if (up.type == 1 && SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.CLUB) {
						if (ClubUIManager.instance.GetCurPageID () == ClubUIManager.PageID.HOME) {
								savingImg = up.photo;
								savingSlot = int.Parse (up.photo_no);
								savingName = photoPath;
								savingType = up.type;
								deleteName = up.delete_photo;

								NetworkManager.instance.GetClubPhotoEdit (savingName);
						} else if (ClubUIManager.instance.GetCurPageID () == ClubUIManager.PageID.CREATE) {
							SavePhotoFile (photoPath, up.photo, up.type);

							CreatController _createScript = (GameObject.Find ("ClubCreat").transform).GetComponent<CreatController> ();
							_createScript.PhotoUpLoadCompleted (photoPath);
						}
				}
		}
	
		/// <summary>
		/// Completes a parked edit: it saves the new image to the disk cache, removes the replaced
		/// file locally and on the server, shows the result message and refreshes the profile or
		/// club screen. It relies on the fields UploadComplete set before sending
		/// GetProfilePhotoEdit or GetClubPhotoEdit.
		/// </summary>
		public void UploadCheckComplete ()
		{
				SavePhotoFile (savingName, savingImg, savingType);
				
				DeleteLocalPhotoFile (deleteName, savingType);
			
				StartCoroutine (DeletePhotoFile (deleteName, savingType));
			
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [16]);
			
				if (savingType == 0) {
						if (SceneManager.instance.GetCurSceneID () != SceneManager.SceneID.LOGIN) {
								if (ProfileScript.instance != null) {
										ProfileScript.instance.RegisterProfilePhoto (savingName, savingSlot);
								}
						}
				} else if (savingType == 1) {

						ClubHome clubHome = (GameObject.Find ("ClubHome").transform).GetComponent<ClubHome> ();
						clubHome.ClubPhotoEditComplete (savingName);
				}
		}
	
		/// <summary>
		/// error_code is not used; every failure shows the same message.
		/// </summary>
		void UploadError (int error_code)
		{
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [17]);
		}
	
		/// <summary>
		/// Asks the server to remove the replaced photo, sending profile_delete for type 0 and
		/// club_delete for any other type. The response is checked only for a transport error.
		/// </summary>
		IEnumerator DeletePhotoFile (string name, int type)
		{
				string cmd = string.Empty;
				if (type == 0) {
						cmd = "profile_delete";
				} else {
						cmd = "club_delete";
				}
				// For example, name p.jpg with type 0 gives the delete URL followed by
				// ?cmd=profile_delete&sns_id=<account id>&photo=p.jpg.
				string sendUrl = string.Format (
						"{0}?cmd={1}&sns_id={2}&photo={3}", 
						Raldavik.SERVER_URL.photo_delete, cmd, Raldavik.ACCOUNT_DATA.GetSnsId (), name);
		
		
				WWW www = new WWW (sendUrl);
				yield return www;
				if (www.error != null) {
						Debug.LogError (www.error);
				} else if (www.isDone) {
						string result = www.text;
				}
		}
	
		/// <summary>
		/// The path layout matches SavePhotoFile for types 0 and 1, and any non-zero type maps to
		/// the club folder. A missing file is only logged.
		/// </summary>
		private void DeleteLocalPhotoFile (string filename, int type)
		{
				string type_s = string.Empty;
				if (type == 0) {
						type_s = "/images/profile/";
				} else {
						type_s = "/images/club/";
				}

				string photoFilename = string.Format ("{0}{1}{2}", Application.temporaryCachePath, type_s, filename);
			
				if (File.Exists (photoFilename)) {
						Debug.Log (string.Format ("delete local image found : {0}", photoFilename));
				
						File.Delete (photoFilename);
				} else {
						Debug.Log (string.Format ("delete local image not found : {0}", photoFilename));
				}
		}
	
		/// <summary>
		/// Writes image bytes into the per-kind folder under Application.temporaryCachePath, which
		/// is the same path GetPhoto checks before going to the server.
		/// </summary>
		private void SavePhotoFile (string filename, byte[] photo, int type)
		{
				float fTimeStart = Time.realtimeSinceStartup;
			
				int path_pos = filename.LastIndexOf ('/');
				string dirPath;
				string type_s = string.Empty;
				if (type == 0) {
						type_s = "/images/profile/";
				} else if (type == 1) {
						type_s = "/images/club/";
				} else if (type == 2) {
						type_s = "/images/music/";
				} else if (type == 3) {
						type_s = "/images/vote/";
				} else if (type == 4) {
						type_s = "/images/event/";
				} else if (type == 5) {
						type_s = "/images/daily/";
				}
			
				// A name holding slashes keeps its sub-path: for example, profile name u1/a.jpg
				// creates .../images/profile/u1 before writing.
				if (path_pos >= 0) {
						dirPath = string.Format ("{0}{1}{2}", Application.temporaryCachePath, type_s, filename.Substring (0, path_pos));
				} else {
						dirPath = string.Format ("{0}{1}", Application.temporaryCachePath, type_s);
				}
			
				if (!Directory.Exists (dirPath)) {
						DirectoryInfo di = Directory.CreateDirectory (dirPath);
				}
		
				string photoFilename = string.Format ("{0}{1}{2}", Application.temporaryCachePath, type_s, filename);
			
				// An existing file is kept, not overwritten, so a reused name keeps the old bytes
				// on disk.
				if (!File.Exists (photoFilename)) {
						File.WriteAllBytes (photoFilename, photo);
				}
		}
	
		/// <summary>
		/// Download the specified photo request.
		/// </summary>
		/// <param name='down'>Download request.</param>
		IEnumerator Download (DownloadPhotoObject down)
		{
				bool isWeb = down.url.Contains ("http://");
				WWW www = new WWW (down.url);
				yield return www;
				if (www.error != null) {
						Debug.LogWarning (string.Format ("{0}:{1}", down.url, www.error));
				} else if (www.isDone) {
			
						if (isWeb && www.bytes.Length > 0) {
								SavePhotoFile (down.photoname, www.bytes, down.type);
						}
			
			
						Texture tex = www.texture;
						if (tex != null) {
				
								// For profile and club textures, a duplicate name keeps the cached
								// texture and destroys the new one. The name is then marked most
								// recently used, which may evict older entries.
								if (down.type == 0) {
										if (!dicPhotoList.ContainsKey (down.photoname)) {
												dicPhotoList.Add (down.photoname, tex);
										} else {
												DestroyImmediate (tex);
										}
										UpdateListPhotoRef (down.photoname);
				
										if (down.texture != null) {
												down.texture.mainTexture = dicPhotoList [down.photoname];
										}
								} else if (down.type == 1) {
										if (!dicClubPhotoList.ContainsKey (down.photoname)) {
												dicClubPhotoList.Add (down.photoname, tex);
										} else {
												DestroyImmediate (tex);
										}
										UpdateListClubPhotoRef (down.photoname);
				
										if (down.texture != null) {
												down.texture.mainTexture = dicClubPhotoList [down.photoname];
										}
								} else if (down.type == 2) {
										if (!dicMusicThumbnailList.ContainsKey (down.photoname)) {
												dicMusicThumbnailList.Add (down.photoname, tex);
										} else {
												dicMusicThumbnailList [down.photoname] = tex;
										}
										if (down.texture != null) {
												down.texture.mainTexture = dicMusicThumbnailList [down.photoname];
										}
								} else if (down.type == 3) {
										if (!dicVoteSingerPhotoList.ContainsKey (down.photoname)) {
												dicVoteSingerPhotoList.Add (down.photoname, tex);
										} else {
												dicVoteSingerPhotoList [down.photoname] = tex;
										}
										if (down.texture != null) {
												down.texture.mainTexture = dicVoteSingerPhotoList [down.photoname];
										}
								} else if (down.type == 4) {
										if (!dicEventBannerList.ContainsKey (down.photoname)) {
												dicEventBannerList.Add (down.photoname, tex);
										} else {
												dicEventBannerList [down.photoname] = tex;
										}
										if (down.texture != null) {
												down.texture.mainTexture = dicEventBannerList [down.photoname];
										}
								} else if (down.type == 5) {
										if (!dicDailyRewardList.ContainsKey (down.photoname)) {
												dicDailyRewardList.Add (down.photoname, tex);
										} else {
												dicDailyRewardList [down.photoname] = tex;
										}
										if (down.texture != null) {
												down.texture.mainTexture = dicDailyRewardList [down.photoname];
										}
								}
						}
				}
		}

		public void GetPhoto (string _photoname, UITexture _texture)
		{
				GetPhoto (_photoname, _texture, 0);
		}

		public void GetPhoto (string _photoname, UITexture _texture, int _type)
		{
				// Nothing is loaded for an empty name, and nothing at all without a network, even
				// when the image is cached.
				if (string.IsNullOrEmpty (_photoname)) {
						return;
				}

				if (Application.internetReachability == NetworkReachability.NotReachable) {
						Debug.LogError ("Network is NotReachable.");
						return;
				}
				// On mobile data, the NetImageDown option gates every kind except 4 and 5, which
				// are fetched regardless.
				if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork
						&& !Raldavik.OPTION_DATA.NetImageDown
						&& _type != 4
						&& _type != 5) {
						return;
				}

				bool b_exist = false;

				if (_type == 0)
						b_exist = dicPhotoList.ContainsKey (_photoname);
				else if (_type == 1)
						b_exist = dicClubPhotoList.ContainsKey (_photoname);
				else if (_type == 2)
						b_exist = dicMusicThumbnailList.ContainsKey (_photoname);
				else if (_type == 3)
						b_exist = dicVoteSingerPhotoList.ContainsKey (_photoname);
				else if (_type == 4)
						b_exist = dicEventBannerList.ContainsKey (_photoname);
				else if (_type == 5)
						b_exist = dicDailyRewardList.ContainsKey (_photoname);
	
				// On a memory hit the texture is assigned directly. For profile and club photos
				// the name is also marked most recently used, but only when a target UITexture is
				// given.
				if (b_exist) {
						if (_texture != null) {
								if (_type == 0) {
										_texture.mainTexture = dicPhotoList [_photoname];
										UpdateListPhotoRef (_photoname);
								} else if (_type == 1) {
										_texture.mainTexture = dicClubPhotoList [_photoname];
										UpdateListClubPhotoRef (_photoname);
								} else if (_type == 2) {
										_texture.mainTexture = dicMusicThumbnailList [_photoname];
								} else if (_type == 3) {
										_texture.mainTexture = dicVoteSingerPhotoList [_photoname];
								} else if (_type == 4) {
										_texture.mainTexture = dicEventBannerList [_photoname];
								} else if (_type == 5) {
										_texture.mainTexture = dicDailyRewardList [_photoname];
								}
						}
				} else {
						// On a miss, the disk copy in the per-kind folder is used if present;
						// otherwise the server URL is built. The music base is joined without a
						// slash and the others with one, and vote singer and event images share
						// the admin base.
						string url = string.Empty;
						if (_type == 0)
								url = string.Format ("{0}{1}{2}", Application.temporaryCachePath, "/images/profile/", _photoname);
						else if (_type == 1)
								url = string.Format ("{0}{1}{2}", Application.temporaryCachePath, "/images/club/", _photoname);
						else if (_type == 2)
								url = string.Format ("{0}{1}{2}", Application.temporaryCachePath, "/images/music/", _photoname);
						else if (_type == 3)
								url = string.Format ("{0}{1}{2}", Application.temporaryCachePath, "/images/vote/", _photoname);
						else if (_type == 4)
								url = string.Format ("{0}{1}{2}", Application.temporaryCachePath, "/images/event/", _photoname);
						else if (_type == 5)
								url = string.Format ("{0}{1}{2}", Application.temporaryCachePath, "/images/daily/", _photoname);
				
						if (File.Exists (url)) {
								url = url.Insert (0, "file://");
						} else if (_type == 0) {
								url = string.Format ("{0}/{1}", Raldavik.SERVER_URL.profile_photo, _photoname);
						} else if (_type == 1) {
								url = string.Format ("{0}/{1}", Raldavik.SERVER_URL.club_photo, _photoname);
						} else if (_type == 2) {
								url = string.Format ("{0}{1}", Raldavik.SERVER_URL.music, _photoname);
						} else if (_type == 3) {
								url = string.Format ("{0}/{1}", Raldavik.SERVER_URL.admin, _photoname);
						} else if (_type == 4) {
								url = string.Format ("{0}/{1}", Raldavik.SERVER_URL.admin, _photoname);
						} else if (_type == 5) {
								url = string.Format ("{0}/{1}", Raldavik.SERVER_URL.daily_item, _photoname);
						}
				
						// Download also writes an http result to disk and fills the memory cache
						// for this kind.
						DownloadPhoto (url, _photoname, _texture, _type);
				}
		}
}
