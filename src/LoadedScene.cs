/*
 * Drives a loading screen: it hides the effect, blanks the gauge and checks the storage
 * permissions once, then enables the start tab after waitTime. Pressing start asks for any missing
 * permission through the dialogue. Once all are granted, it optionally signs in to Google Play on
 * Android, then loads sceneName asynchronously while stretching the gauge. The nested Permission
 * class wraps the PermissionManager calls and records results in isCheck and isPermission.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class LoadedScene : MonoBehaviour {

	public string sceneName;
	public float waitTime = 1f;
	private float waitIOSTime = 7f;
	public GameObject gaugeObj;
	public GameObject effect;
	public DCTab interect;
	float startTime;
	bool isStart;
	bool isIOSConnect;
	public Dialogue dlg;

	private List<Permission> permissionList;
	
	void Awake()
	{
		gaugeObj.transform.localScale = new Vector3 (0, 1, 1);
		interect.TabSelect (-1);
		effect.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		string title = Localization.Get("storage");
		string msg = Localization.Get("storageCon");
		// One Permission entry covers both storage read and write.
		permissionList = new List<Permission>();

		PermissionPlugin.AndroidPermission[] storagePermissions = new PermissionPlugin.AndroidPermission[2] { PermissionPlugin.AndroidPermission.WRITE_EXTERNAL_STORAGE, PermissionPlugin.AndroidPermission.READ_EXTERNAL_STORAGE };
		permissionList.Add(new Permission(storagePermissions,title, msg));

		StartCoroutine(CheckPermissions ());
	}

	void TurnOnBtn(){
		interect.TabSelect (0);
	}

	public IEnumerator StartLoad(string strSceneName)
	{
		isIOSConnect = false;
		yield return new WaitForSeconds(0.1f);
		AsyncOperation async = Application.LoadLevelAsync(strSceneName);
		while (!async.isDone)
		{
			// The gauge width tracks progress scaled by 0.8; for example, progress 0.5 gives a
			// width of 0.4.
			gaugeObj.transform.localScale = new Vector3(async.progress * 0.8f, 1, 1);
			yield return true;
		}
	}
	
	public void ButtonAct_Start () {

		effect.SetActive (true);
		interect.TabSelect (1);

		bool canSignIn = RequestPermissions ();
		if( canSignIn )
			SignToSocialInLoading ();
	}

	public void SignToSocialInLoading(){

		// A socialLogin value of 1 skips sign-in and loads straight away.
		if( SettingData.Instance.socialLogin == 1 ){
			StartCoroutine(StartLoad(sceneName));
			return;
		}
		
		//is android
		if(Application.platform == RuntimePlatform.Android) {
			GPLoginHandler loginHandler = GPLoginHandler.NewGPLoginHandler(this.LoginReceiveInLoading);
			loginHandler.Login();
		}
		else{
			StartCoroutine(StartLoad(sceneName));
		}
	}
	
	/// <summary>
	/// The scene loads whether or not login succeeded; achievements are loaded only after a
	/// successful login.
	/// </summary>
	void LoginReceiveInLoading(bool isLogin){
		if(isLogin){
			SocialManager.Instance.LoadAchievement();
		}
		
		StartCoroutine(StartLoad(sceneName));
	}

	void Update(){
		if (isStart && Time.time > startTime + waitTime) {
			isStart = false;
			TurnOnBtn ();
		}

		if( isIOSConnect && Time.time > startTime + waitIOSTime ){
			StartCoroutine(StartLoad(sceneName));
		}
	}

	IEnumerator CheckPermissions(){

		// 손차례로 모두 퍼미션 체크
		for(int i =0; i< permissionList.Count; i++)
			yield return StartCoroutine (CheckPermissionsTry(i));

		// 퍼미션 안된거 나타내기
		for(int i =0; i< permissionList.Count; i++)
			if( ! permissionList[i].isPermission ){
				// Only one dialogue is shown, for the first missing permission, because of the
				// break.
				dlg.gameObject.SetActive(true);
				dlg.Init(Localization.Get("permission"),null, Localization.Get("permissionCon"),Localization.Get("ok"),string.Empty,delegate(int type) {
					dlg.gameObject.SetActive(false);
				}, string.Empty,string.Empty);
				break;
			}

		yield return null;
		// Starting the timer here makes Update enable the start tab waitTime seconds after the
		// checks end, which is 1 second by default.
		startTime = Time.time;
		isStart = true;
	}

	IEnumerator CheckPermissionsTry(int order){
		// Waits one frame at a time until the check callback sets isCheck.
		if( ! permissionList[order].isCheck )
			permissionList[order].CheckPermission ();

		while (true) {
			if(permissionList[order].isCheck )
				break;
			
			yield return null;
		}
	}
	
	bool RequestPermissions(){

		for(int i =0; i< permissionList.Count; i++)
			if( ! permissionList[i].isPermission ){
				dlg.gameObject.SetActive(true);
				// The method returns right after showing the dialogue, so the captured i still
				// names this entry when the button handler runs. Type 0 requests the permission;
				// any other value re-enables the start tab.
				dlg.Init(permissionList[i].title, null, permissionList[i].msg, Localization.Get("request"),Localization.Get("close"),delegate(int type) {
					if(type == 0)
						permissionList[i].RequestPermission(this.RequestResult);
					else
						TurnOnBtn();

					dlg.gameObject.SetActive(false);
				}, string.Empty,string.Empty);

				return false;
			}

		return true;
	}

	void RequestResult(bool result)
	{
		if (result) {
			// A grant re-runs the scan so the next missing permission gets its own dialogue;
			// sign-in starts only when none remain.
			bool canSignIn = RequestPermissions ();
			
			if( canSignIn )
				SignToSocialInLoading ();
		} else {
			TurnOnBtn ();
		}
	}
	
	class Permission{

		public PermissionPlugin.AndroidPermission[] permissions;
		public bool isCheck;
		public bool isPermission;
		public string msg;
		public string title;
		System.Action<bool> requestAction = null;

		public Permission (PermissionPlugin.AndroidPermission[] permissions, string title, string msg){
			this.permissions = permissions;
			this.title = title;
			this.msg = msg;
			isCheck = false;
			isPermission = false;
		}

		public void CheckPermission(){
			PermissionManager.Instance.CheckPermissions (permissions, (bool success) => {
				isCheck = true;
				isPermission = success;
			});
		}

		public void RequestPermission(Action<bool> handler){
			requestAction = handler;
			PermissionManager.Instance.RequestPermissions (permissions, (bool success) => {
				isPermission = success;
				// Clearing the handler after one call keeps a repeated result from invoking it
				// twice.
				if (requestAction != null){
					requestAction(success);
					requestAction = null;
				}
			});
		}
	}
}
