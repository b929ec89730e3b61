/*
 * Fills a UILabel on the same GameObject with text from the StringsTemplate table, looked up by
 * key. Awake caches the label and Start applies the inspector key, so the text is set once both
 * have run.
 */
using UnityEngine;

public class UILabelAdapter : MonoBehaviour
{
    protected UILabel m_label;

    [Header("配置表的Key")]
    public string m_templateKey = string.Empty;

    /// <summary>
    /// Setting this only stores the key; unlike SetNewTemplateKey it neither checks the table nor
    /// updates the label.
    /// </summary>
    public string TemplateKety
    {
        get
        {
            return m_templateKey;
        }
        set
        {
            m_templateKey = value;
        }
    }
    private void Awake()
    {
        SuperAwake();
    }
    protected void SuperAwake()
    {
        m_label = gameObject.GetComponent<UILabel>();
    }
    void Start()
    {
        SuperStart();
    }
    protected void SuperStart()
    {
        SetNewTemplateKey(m_templateKey);
    }
	public bool SetNewTemplateKey(string key, bool toLabel = true)
	{
		// An empty or null key returns false and leaves both the stored key and the label
		// unchanged.
		if (string.IsNullOrEmpty(key) == true)
		{
			return false;
		}
		System.Collections.Generic.Dictionary<string, StringsTemplate> dictionary = StringsTemplate.Dic();


        // An unknown key keeps the old key and returns false; with toLabel false a known key is
        // stored but the method still returns false.
        if (dictionary.ContainsKey(key))
        {
            m_templateKey = key;
            if (toLabel == true)
			{
				return SetLabelText(dictionary[key].text);
			}
        }
        return false;
    }
	public bool SetLabelText(string text)
	{
		// Looks the label up again if none is cached, so text can be set even when Awake has not
		// run yet.
		if (!m_label) 
        {
            m_label = gameObject.GetComponent<UILabel>();
        }
		if(!m_label || text == null) 
        {
        	return false;
        }
        m_label.text = text;
        return true;

    }
}
