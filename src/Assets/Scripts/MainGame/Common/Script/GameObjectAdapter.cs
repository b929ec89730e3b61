/*
 * Keeps four keyed stores of remembered state for its GameObject: objects to follow, local
 * transform snapshots, UIWidget depth and size, and widget colour. Each store is a dictionary
 * created on first access and seeded with a default entry, which the Default* properties read and
 * write. Unity's Awake, Start and Update forward to virtual Super* hooks so subclasses can
 * override them, and SuperUpdate runs the follow step. That step copies the selected followed
 * object's world position every frame, while m_followUserObject is true and the selected key is
 * present. Save methods create or update an entry under a key, and Restore methods write a stored
 * entry back onto a Transform or the UIWidget.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectAdapter : MonoBehaviour {
	
	/// <summary>
	/// Master switch for the follow step: while false, SuperUserObjectUpdate returns at once,
	/// whatever key is selected.
	/// </summary>
	public bool m_followUserObject = false;

	public const string s_defaultUserObjectKey = "DefaultUserObject";
	/// <summary>
	/// One follow record per dictionary key. The follow step reads only m_object's position.
	/// </summary>
	public class UserObject{

		public GameObject m_object;
		public string m_info = string.Empty;
		public bool m_scale = false;
		public bool m_rotation = false;

	}

	/// <summary>
	/// Stays null until GetUserObjectDic first runs; always go through that method rather than this
	/// field.
	/// </summary>
	protected Dictionary<string, UserObject> m_userObjectDic = null;
	/// <summary>
	/// Key of the entry being followed. Pause and Stop set it to the empty string, so the lookup in
	/// SuperUserObjectUpdate fails unless an entry was stored under the empty key.
	/// </summary>
	protected string m_userObjectDicKey = s_defaultUserObjectKey;
	/// <summary>
	/// Key that ContinueUserObject brings back.
	/// </summary>
	protected string m_userObjectDicLastKey = string.Empty;

	void Awake () {

		SuperAwake();

	}

	/// <summary>
	/// Subclass hook run from Awake.
	/// </summary>
	protected virtual void SuperAwake(){
		
	}

	void Start () {
		SuperStart();
	}

	protected virtual void SuperStart(){
		
	}

	void Update () {

		SuperUpdate();

	}

	/// <summary>
	/// An override that does not call the base version turns off following.
	/// </summary>
	protected virtual void SuperUpdate(){
		SuperUserObjectUpdate();
	}

	/// <summary>
	/// Acts on the entry under s_defaultUserObjectKey. If that entry was removed, the setter does
	/// nothing and the getter returns null; the neighbouring properties behave the same way.
	/// </summary>
	public GameObject DefaultUserObject{

		set{ 
			UserObject userObject = GetUserObjectStruct(s_defaultUserObjectKey);
			if(userObject != null){
				userObject.m_object = value;
			}
		}
		get{
			UserObject userObject = GetUserObjectStruct(s_defaultUserObjectKey);
			if(userObject != null){
				return userObject.m_object;
			}
			return null;
		}
	}

	public bool DefaultUserObjectScale{
		
		set{ 
			UserObject userObject = GetUserObjectStruct(s_defaultUserObjectKey);
			if(userObject != null){
				userObject.m_scale = value;
			}
		}
		get{
			UserObject userObject = GetUserObjectStruct(s_defaultUserObjectKey);
			if(userObject != null){
				return userObject.m_scale;
			}
			return false;
		}
	}

	public bool DefaultUserObjectRotation{

		set{ 
			UserObject userObject = GetUserObjectStruct(s_defaultUserObjectKey);
			if(userObject != null){
				userObject.m_rotation = value;
			}
		}
		get{
			UserObject userObject = GetUserObjectStruct(s_defaultUserObjectKey);
			if(userObject != null){
				return userObject.m_rotation;
			}
			return false;
		}
	}

	public string DefaultUserObjectInfo{

		set{ 
			UserObject userObject = GetUserObjectStruct(s_defaultUserObjectKey);
			if(userObject != null){
				userObject.m_info = value;
			}
		}
		get{
			UserObject userObject = GetUserObjectStruct(s_defaultUserObjectKey);
			if(userObject != null){
				return userObject.m_info;
			}
			return string.Empty;
		}
	}

	public string UserObjectGameObjectDicKey{
		get{ return m_userObjectDicKey; }
		set{ m_userObjectDicKey = value; }
	}

	/// <summary>
	/// The first call creates the dictionary with an empty default entry, so the Default*
	/// properties work before anything is followed.
	/// </summary>
	protected virtual Dictionary<string, UserObject> GetUserObjectDic(){

		if(m_userObjectDic == null){
			m_userObjectDic = new Dictionary<string, UserObject>();
			m_userObjectDic[s_defaultUserObjectKey] = new UserObject();
		}
		return m_userObjectDic;
	}

	/////////////////////////////////stay focus on one child/////////////////////////////////////
	public void SetFollowDefaultKey(){
		// Setting the last key as well means a later Pause then Continue also returns to the
		// default entry.
		m_userObjectDicKey = s_defaultUserObjectKey;
		m_userObjectDicLastKey = m_userObjectDicKey;
	}

	/// <summary>
	/// Returns the stored instance itself, so changing its fields changes what the follow step
	/// uses. Returns null for an absent key.
	/// </summary>
	public virtual UserObject GetUserObjectStruct(string key){

		Dictionary<string, UserObject> dic = GetUserObjectDic();
		if(dic.ContainsKey(key) == true){
			return dic[key];
		}
		return null;
	}

	public virtual void FollowUserObject(GameObject go, string info = "", bool scale = false, bool rotation = false){

		FollowUserObject(go, s_defaultUserObjectKey, info, scale, rotation);
	}

	public virtual void FollowUserObject(GameObject go, string dicKey, string info = "", bool scale = false, bool rotation = false){
		
		// The dictionary is fetched before the null check, so the default entry exists even when
		// the call returns early.
		Dictionary<string, UserObject> dic = GetUserObjectDic();
		
		// A null key leaves the current selection and all entries untouched.
		if(dicKey == null) return;
		m_userObjectDicKey = dicKey;
		// Both keys are set so that ContinueUserObject resumes this key after a Pause.
		m_userObjectDicLastKey = m_userObjectDicKey;
		
		// An existing entry is overwritten in place, including scale, rotation and info, so
		// references obtained earlier see the new values.
		if(dic.ContainsKey(dicKey) == true){
			UserObject userObject =dic[dicKey];
			userObject.m_object = go;
			userObject.m_scale = scale;
			userObject.m_rotation = rotation;
			// Null info is stored as the empty string.
			if(string.IsNullOrEmpty(info)){
				userObject.m_info = string.Empty;
			}
			else{
				userObject.m_info = info;
			}
		}
		else{
			UserObject userObject = new UserObject();
			userObject.m_object = go;
			userObject.m_scale = scale;
			userObject.m_rotation = rotation;
			if(string.IsNullOrEmpty(info)){
				userObject.m_info = string.Empty;
			}
			else{
				userObject.m_info = info;
			}
			dic[dicKey] = userObject;
		}
	}

	/// <summary>
	/// Calling Pause twice loses the key. With key "A", the first Pause gives last "A" and current
	/// ""; the second gives last "" and current "". Continue then selects "", and nothing is
	/// followed.
	/// </summary>
	public virtual void PauseUserObject(){
		m_userObjectDicLastKey = m_userObjectDicKey;
		m_userObjectDicKey = string.Empty;
	}

	public virtual void ContinueUserObject(){
		m_userObjectDicKey = m_userObjectDicLastKey;
	}

	/// <summary>
	/// Clearing both keys means ContinueUserObject cannot resume. With clear set, every entry is
	/// dropped and a fresh default entry is put back.
	/// </summary>
	public virtual void StopUserObject(bool clear = false){
		m_userObjectDicKey = string.Empty;
		m_userObjectDicLastKey = string.Empty;
		
		Dictionary<string, UserObject> dic = GetUserObjectDic();
		if(clear == true){
			dic.Clear();
			dic[s_defaultUserObjectKey] = new UserObject();
		}
	}

	/////////////////////////////////stay focus on many child/////////////////////////////////////
	public virtual bool AddUserObject(GameObject go, string key = s_defaultUserObjectKey){
		
		// Unity's Object boolean test treats null and destroyed objects alike: both return false
		// and store nothing. Unlike FollowUserObject, this neither changes the selected key nor
		// resets the flags or info of an existing entry.
		if(!go){
			return false;
		}
		Dictionary<string, UserObject> dic = GetUserObjectDic();
		if(dic.ContainsKey(key) == true){
			dic[key].m_object = go;
		}
		else{
			UserObject userObject = new UserObject();
			userObject.m_object = go;
			dic[key] = userObject;
		}
		return true;
	}
	
	public virtual void RemoveOneUserObject(string key){
		
		Dictionary<string, UserObject> dic = GetUserObjectDic();
		// Removing the selected key makes the follow step return early. Removing the default key
		// turns the Default* properties into no-ops until StopUserObject(true) reseeds it.
		dic.Remove(key);
	}

	protected virtual void SuperUserObjectUpdate(){
		
		if(m_followUserObject == false) return;
		
		Dictionary<string, UserObject> dic = GetUserObjectDic();
		// Fails after Pause or Stop, or when the selected key was removed.
		if(dic.ContainsKey(m_userObjectDicKey) == false) return;
		
		UserObject userObject = dic[m_userObjectDicKey];
		if(userObject.m_object){
			// Copies world position, not local position.
			gameObject.transform.position = userObject.m_object.transform.position;
			if(userObject.m_scale){
				
			}
			if(userObject.m_rotation){
				
			}
		}
	}

	/////////////////////////////////transform/////////////////////////////////////
	public class TF{

		/// <summary>
		/// One saved local transform snapshot. A new instance starts at zero position, unit scale
		/// and zero angles.
		/// </summary>
		public Vector3 m_localPostion = Vector3.zero;
		public Vector3 m_localScale = Vector3.one;
		public Vector3 m_localEulerAngles = Vector3.zero;
	}

	public const string s_defaultTransformKey = "DefaultTransform";
	/// <summary>
	/// Filled by GetTransformDic on first access.
	/// </summary>
	protected Dictionary<string, TF> m_transformDic = null;

	public Vector3 DefaultLocalPostion{

		set{ 
			TF tf = GetTFStruct(s_defaultTransformKey);
			if(tf != null){
				tf.m_localPostion = value;
			}
		}
		get{
			TF tf = GetTFStruct(s_defaultTransformKey);
			if(tf != null){
				return tf.m_localPostion;
			}
			
			// Fallback when the default entry is missing.
			return GameUtils.ErrVector3;
			
		}
	}

	public Vector3 DefaultLocalScale{
		
		set{ 
			TF tf = GetTFStruct(s_defaultTransformKey);
			if(tf != null){
				tf.m_localScale = value;
			}
		}
		get{
			TF tf = GetTFStruct(s_defaultTransformKey);
			if(tf != null){
				return tf.m_localScale;
			}
			
			return GameUtils.ErrVector3;
			
			
		}
	}

	public Vector3 DefaultLocalRotation{
		
		set{ 
			TF tf = GetTFStruct(s_defaultTransformKey);
			if(tf != null){
				tf.m_localEulerAngles = value;
			}
		}
		get{
			TF tf = GetTFStruct(s_defaultTransformKey);
			if(tf != null){
				return tf.m_localEulerAngles;
			}
			
			return GameUtils.ErrVector3;
		}
	}

	/////////////////////////////////gettor/////////////////////////////////////
	protected Dictionary<string, TF> GetTransformDic(){
		
		// The default entry captures the local transform as it is at the first access of this
		// dictionary, not necessarily as it was at Awake.
		if(m_transformDic == null){
			m_transformDic = new Dictionary<string, TF>();
			TF tf = new TF();
			tf.m_localPostion = transform.localPosition;
			tf.m_localScale = transform.localScale;
			tf.m_localEulerAngles = transform.localEulerAngles;
			m_transformDic[s_defaultTransformKey] = tf;

		}
		return m_transformDic;
	}

	public TF GetTFStruct(string key){
		
		Dictionary<string, TF> dic = GetTransformDic();
		if(dic.ContainsKey(key) == true){
			return dic[key];
		}
		return null;
	}

	/////////////////////////////////gettor and settor/////////////////////////////////////
	public void SaveCurrentLocalPostion(string key = s_defaultTransformKey){
		// Reads the local position of this component's own transform.
		SaveLocalPostion(transform.localPosition, key);
	}

	public void SaveLocalPostion(Vector3 pos, string key = s_defaultTransformKey){
		
		// A null or empty key is ignored, and nothing is created.
		if(string.IsNullOrEmpty(key)) return;
		Dictionary<string, TF> dic = GetTransformDic();
		
		// A new entry keeps the TF defaults for its other fields. SaveLocalPostion(p, "k") on a
		// new "k" stores scale (1,1,1) and angles zero, so restoring "k" later also resets scale
		// and rotation.
		if(dic.ContainsKey(key) == true){
			TF tf =dic[key];
			tf.m_localPostion = pos;
		}
		else{
			TF tf = new TF();
			tf.m_localPostion = pos;
			dic[key] = tf;
		}
	}


	public void SaveCurrentLocalScale(string key = s_defaultTransformKey){
		SaveScale(transform.localScale, key);
	}
	
	/// <summary>
	/// Same create-or-update rule as SaveLocalPostion, applied to scale only.
	/// </summary>
	public void SaveScale(Vector3 scale, string key = s_defaultTransformKey){
		
		if(string.IsNullOrEmpty(key)) return;
		Dictionary<string, TF> dic = GetTransformDic();
		
		if(dic.ContainsKey(key) == true){
			TF tf =dic[key];
			tf.m_localScale = scale;
		}
		else{
			TF tf = new TF();
			tf.m_localScale = scale;
			dic[key] = tf;
		}
	}

	public void SaveCurrentLocalEulerAngles(string key = s_defaultTransformKey){
		SaveEulerAngles(transform.localEulerAngles, key);
	}

	/// <summary>
	/// Same rule again, applied to the local Euler angles only.
	/// </summary>
	public void SaveEulerAngles(Vector3 eulerAngles, string key = s_defaultTransformKey){
		
		if(string.IsNullOrEmpty(key)) return;
		Dictionary<string, TF> dic = GetTransformDic();
		
		if(dic.ContainsKey(key) == true){
			TF tf =dic[key];
			tf.m_localEulerAngles = eulerAngles;
		}
		else{
			TF tf = new TF();
			tf.m_localEulerAngles = eulerAngles;
			dic[key] = tf;
		}
	}

	public void SaveCurrentTransform(string key = s_defaultTransformKey){
		SaveTransform(transform, key);
	}

	/// <summary>
	/// Copies all three local values from the given Transform at this moment.
	/// </summary>
	public void SaveTransform(Transform tf, string key = s_defaultTransformKey){
		
		if(string.IsNullOrEmpty(key)) return;
		Dictionary<string, TF> dic = GetTransformDic();
		
		if(dic.ContainsKey(key) == true){
			TF tff = dic[key];
			tff.m_localPostion = tf.localPosition;
			tff.m_localScale = tf.localScale;
			tff.m_localEulerAngles = tf.localEulerAngles;
		}
		else{
			TF tff = new TF();
			tff.m_localPostion = tf.localPosition;
			tff.m_localScale = tf.localScale;
			tff.m_localEulerAngles = tf.localEulerAngles;
			dic[key] = tff;
		}
	}
	
	/// <summary>
	/// A null or destroyed tf falls back to this object's transform. An empty key falls back to the
	/// default key, whereas the Save methods ignore an empty key. An absent entry changes nothing.
	/// </summary>
	public void RestoreSaveTransform(Transform tf = null, string key = s_defaultTransformKey){
		
		if(!tf){
			tf = gameObject.transform;
		}
		TF tff = GetTFStruct(string.IsNullOrEmpty(key) ? s_defaultTransformKey : key);
		if(tff == null) return;
		tf.localPosition = tff.m_localPostion;
		tf.localScale = tff.m_localScale;
		tf.localEulerAngles = tff.m_localEulerAngles;
	}

	/////////////////////////////////UIWidget/////////////////////////////////////
	public class UW{
		
		/// <summary>
		/// Saved widget state. A new instance has depth 0 and size zero.
		/// </summary>
		public int m_depth = 0;
		public Vector2 m_size = Vector2.zero;
	}

	public const string s_defaultUIWidgetKey = "DefaultUIWidget";
	protected Dictionary<string, UW> m_UIWidgetDic = null;

	public int DefaultUWDepth{
		
		set{ 
			UW uw = GetUWidgetStruct(s_defaultUIWidgetKey);
			if(uw != null){
				uw.m_depth = value;
			}
		}
		get{
			UW uw = GetUWidgetStruct(s_defaultUIWidgetKey);
			if(uw != null){
				return uw.m_depth;
			}
			
			// Fallback when the default entry is missing.
			return -9999;
			
		}
	}

	public Vector2 DefaultUWSize{
		
		set{ 
			UW uw = GetUWidgetStruct(s_defaultUIWidgetKey);
			if(uw != null){
				uw.m_size = value;
			}
		}
		get{
			UW uw = GetUWidgetStruct(s_defaultUIWidgetKey);
			if(uw != null){
				return uw.m_size;
			}
			return Vector2.zero;
		}
	}

	/// <summary>
	/// On creation, the default entry copies depth and localSize from this object's UIWidget if one
	/// exists, and otherwise holds depth 0 and size zero.
	/// </summary>
	protected Dictionary<string, UW> GetUIWidgetDic(){
		
		if(m_UIWidgetDic == null){
			m_UIWidgetDic = new Dictionary<string, UW>();
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			if(widget){
				UW uw = new UW();
				uw.m_depth = widget.depth;
				uw.m_size = widget.localSize;
				m_UIWidgetDic[s_defaultUIWidgetKey] = uw;
			}
			else{
				m_UIWidgetDic[s_defaultUIWidgetKey] = new UW();
			}
		}
		return m_UIWidgetDic;
	}
	
	public UW GetUWidgetStruct(string key){
		
		Dictionary<string, UW> dic = GetUIWidgetDic();
		if(dic.ContainsKey(key) == true){
			return dic[key];
		}
		return null;
	}
	
	
	/// <summary>
	/// Without a UIWidget, nothing is saved.
	/// </summary>
	public void SaveCurrentDepth(string key = s_defaultUIWidgetKey){
		
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if(widget){
			SaveDepth(widget.depth, key);
		}
	}
	
	/// <summary>
	/// A new entry created here keeps size zero; only depth is written.
	/// </summary>
	public void SaveDepth(int depth, string key = s_defaultUIWidgetKey){
		
		if(string.IsNullOrEmpty(key)) return;
		Dictionary<string, UW> dic = GetUIWidgetDic();
		
		if(dic.ContainsKey(key) == true){
			UW uw =dic[key];
			uw.m_depth = depth;
		}
		else{
			UW uw = new UW();
			uw.m_depth = depth;
			dic[key] = uw;
		}
	}
	
	/// <summary>
	/// Applies only the stored depth. The stored size is not written back to the widget.
	/// </summary>
	public void RestoreSaveDepth(string key = s_defaultUIWidgetKey){
		
		if(string.IsNullOrEmpty(key)) return;
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if(!widget) return;
		
		Dictionary<string, UW> dic = GetUIWidgetDic();
		if(dic.ContainsKey(key) == true){
			widget.depth = dic[key].m_depth;
		}
	}

	/////////////////////////////////ColorGroup/////////////////////////////////////
	public class ColorGroup{
		/// <summary>
		/// Saved colour. A new instance starts white.
		/// </summary>
		public Color m_color1 = Color.white;
	}
	
	public const string s_defaultColorGroupKey = "DefaultColorGroup";
	protected Dictionary<string, ColorGroup> m_colorGroupDic = null;
	
	public Color DefaultColorGroup{
		
		set{ 
			ColorGroup cg = GetColorGroupStruct(s_defaultColorGroupKey);
			if(cg != null){
				cg.m_color1 = value;
			}
		}
		get{
			ColorGroup cg = GetColorGroupStruct(s_defaultColorGroupKey);
			if(cg != null){
				return cg.m_color1;
			}
			
			// Fallback when the default entry is missing.
			return GameUtils.s_defaultColor;
			
		}
	}

	protected Dictionary<string, ColorGroup> GetColorGroupDic(){
		
		// The default entry copies the UIWidget's colour if one exists, and otherwise starts
		// white.
		if(m_colorGroupDic == null){
			m_colorGroupDic = new Dictionary<string, ColorGroup>();
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			if(widget){
				ColorGroup cg = new ColorGroup();
				cg.m_color1 = widget.color;
				m_colorGroupDic[s_defaultColorGroupKey] = cg;
			}
			else{
				m_colorGroupDic[s_defaultColorGroupKey] = new ColorGroup();
			}
		}
		return m_colorGroupDic;
	}
	
	public ColorGroup GetColorGroupStruct(string key){
		
		Dictionary<string, ColorGroup> dic = GetColorGroupDic();
		if(dic.ContainsKey(key) == true){
			return dic[key];
		}
		return null;
	}
	
	
	/// <summary>
	/// Saves the widget's current colour, or does nothing when there is no UIWidget.
	/// </summary>
	public void SaveColorGroup(string key = s_defaultColorGroupKey){
		
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if(widget){
			SaveColorGroup(widget.color, key);
		}
	}
	
	/// <summary>
	/// An empty key is ignored. Otherwise this creates or overwrites the entry.
	/// </summary>
	public void SaveColorGroup(Color color, string key = s_defaultColorGroupKey){
		
		if(string.IsNullOrEmpty(key)) return;
		Dictionary<string, ColorGroup> dic = GetColorGroupDic();
		
		if(dic.ContainsKey(key) == true){
			ColorGroup cg =dic[key];
			cg.m_color1 = color;
		}
		else{
			ColorGroup cg = new ColorGroup();
			cg.m_color1 = color;
			dic[key] = cg;
		}
	}
	
	/// <summary>
	/// Needs both a non-empty key and a UIWidget. An absent key leaves the colour unchanged.
	/// </summary>
	public void RestoreColorGroup(string key = s_defaultColorGroupKey){
		
		if(string.IsNullOrEmpty(key)) return;
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if(!widget) return;
		
		Dictionary<string, ColorGroup> dic = GetColorGroupDic();
		if(dic.ContainsKey(key) == true){
			widget.color = dic[key].m_color1;
		}
	}
}
