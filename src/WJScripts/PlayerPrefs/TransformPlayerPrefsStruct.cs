/*
 * Stores one UI element's layout in Unity PlayerPrefs, one key per value, with each key name built
 * by the base class's GetPlayerPrefsKey. The layout covers local position, rotation, scale, widget
 * size and depth, plus texture, atlas and sprite names. An instance is either bound to a key and
 * tag, to be loaded with ReadAll, or filled from a live GameObject. ReadAll, WriteAll and
 * WriteTransform handle this class's fields only when IsDirty is false. DeleteAll removes every
 * key either way. Copy moves the in-memory values between instances without touching storage.
 */
using UnityEngine;

public class TransformPlayerPrefsStruct : PlayerPrefsBase
{
    /// <summary>
    /// Suffixes passed to GetPlayerPrefsKey. Changing one orphans any data already saved under the
    /// old key.
    /// </summary>
    public const string s_strAtlas = "Atlas";
    public const string s_strSprite = "Sprite";
    public const string s_strTextureFile = "TextureFile";
    public const string s_strTragetTag1st = "TragetTag1st";

    public const string s_strPositionX = "PositionX";
    public const string s_strPositionY = "PositionY";
	
    public const string s_strRotationX = "RotationX";
    public const string s_strRotationY = "RotationY";
    public const string s_strRotationZ = "RotationZ";

    public const string s_strScaleX = "ScaleX";
    public const string s_strScaleY = "ScaleY";

    public const string s_strSizeX = "SizeX";
    public const string s_strSizeY = "SizeY";
  
    public const string s_strDepth = "Depth";
	
	public string m_atlasFile = string.Empty;
    public string m_textureFile = string.Empty;
    public string m_spriteFile = string.Empty;


	/// <summary>
	/// Only x and y of position and scale are persisted, so z keeps whatever the instance already
	/// held.
	/// </summary>
	public Vector3 m_position = Vector3.zero;
    public Vector3 m_rotation;
    public Vector3 m_scale = Vector3.one;

    public Vector2 m_size = Vector2.zero;

    /// <summary>
    /// -1 matches the default ReadAll uses when the key is missing, so an unsaved value reads back
    /// as -1.
    /// </summary>
    public int m_tragetTag1st = -1;
    public int m_depth;

    public TransformPlayerPrefsStruct(string playerPrefsKey, int tag) : base(playerPrefsKey, tag)
    {
    
    }

    /// <summary>
    /// Snapshots the object's local transform and widget size without touching PlayerPrefs. A null
    /// object marks the instance dirty and leaves every default. m_depth is not captured here and
    /// stays 0.
    /// </summary>
    public TransformPlayerPrefsStruct(GameObject obj)
    {
        if(obj)
        {
            m_isDirty = 0;
            m_position = obj.transform.localPosition;
            m_rotation = obj.transform.localEulerAngles;
            m_scale = obj.transform.localScale;
            var widget = obj.GetComponent<UIWidget>();
            if (widget)
            {
                m_size = widget.localSize;
            }
            else
            {
                for (int i = 0; i < obj.transform.childCount; i++)
                {
                    widget = obj.transform.GetChild(i).GetComponent<UIWidget>();
                    if (widget)
                    {
                        m_scale = widget.transform.localScale;
                        m_size = widget.localSize;
                        break;
                    }
                }
            }
        }
        else
        {
            m_isDirty = 1;
        }
    }

    public override void ReadAll()
    {
        // base.ReadAll runs even when dirty; only this class's fields are gated.
        base.ReadAll();
        if (!IsDirty)
        {    
            m_textureFile = PlayerPrefs.GetString(GetPlayerPrefsKey(s_strTextureFile));  
            m_atlasFile = PlayerPrefs.GetString(GetPlayerPrefsKey(s_strAtlas));
            m_spriteFile = PlayerPrefs.GetString(GetPlayerPrefsKey(s_strSprite));
            m_tragetTag1st = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_strTragetTag1st), -1);

            m_position.x = PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_strPositionX));
            m_position.y= PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_strPositionY));

            m_rotation.x = PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_strRotationX));
            m_rotation.y = PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_strRotationY));

            m_rotation.z = PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_strRotationZ));
		
            // Missing scale keys fall back to 1, so a never-saved entry reads as unit scale rather
            // than collapsing to zero.
            m_scale.x = PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_strScaleX), 1);
            m_scale.y = PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_strScaleY), 1);

            m_size.x = PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_strSizeX), 0);
            m_size.y = PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_strSizeY), 0);

            m_depth = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_strDepth), 0);
        }
    }

    public override void WriteAll()
    {
        // Unlike ReadAll and DeleteAll, the base write is also skipped when dirty, so a dirty
        // instance writes nothing at all.
        if (!IsDirty)
        {
            base.WriteAll();
            PlayerPrefs.SetString(GetPlayerPrefsKey(s_strTextureFile), m_textureFile);
             PlayerPrefs.SetString(GetPlayerPrefsKey(s_strAtlas), m_atlasFile);
            PlayerPrefs.SetString(GetPlayerPrefsKey(s_strSprite), m_spriteFile);
            PlayerPrefs.SetInt(GetPlayerPrefsKey(s_strTragetTag1st), m_tragetTag1st);

            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strPositionX), m_position.x);
            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strPositionY), m_position.y);

            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strRotationX), m_rotation.x);
            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strRotationY), m_rotation.y);
             PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strRotationZ), m_rotation.z);

            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strScaleX), m_scale.x);
            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strScaleY), m_scale.y);

            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strSizeX), m_size.x);
            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strSizeY), m_size.y);

            PlayerPrefs.SetInt(GetPlayerPrefsKey(s_strDepth), m_depth);
       }
    }

    /// <summary>
    /// Captures tf's current layout and saves position, rotation and scale straight away. Size is
    /// refreshed in memory but not saved, and the image names are neither refreshed nor saved;
    /// WriteAll is needed to persist those.
    /// </summary>
    public virtual void WriteTransform(Transform tf)
    {
        if (tf && !IsDirty)
        { 
            m_position = tf.localPosition;
            m_rotation = tf.localEulerAngles;
            m_scale = tf.localScale;
            var widget = tf.GetComponent<UIWidget>();
            if (widget)
            {
                m_size = widget.localSize;
                m_depth = widget.depth;
            }
            else
            {
                // Same first-child fallback as the GameObject constructor, except depth is taken
                // here as well.
                for (int i = 0; i < tf.childCount; i++)
                {
                    widget = tf.transform.GetChild(i).GetComponent<UIWidget>();
                    if (widget)
                    {
                        m_scale = widget.transform.localScale;
                        m_size = widget.localSize;
                        m_depth = widget.depth;
                        break;
                    }
                }
            }
            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strPositionX), m_position.x);
            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strPositionY), m_position.y);

            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strRotationX), m_rotation.x);
            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strRotationY), m_rotation.y);
            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strRotationZ), m_rotation.z);

            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strScaleX), m_scale.x);
            PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_strScaleY), m_scale.y);
            // widget still holds the lookup result: the object's own widget, the child that ended
            // the loop, or null. It is null when there are no children or no child has a widget,
            // so depth is saved only when a widget supplied it.
            if (widget)
            {
                PlayerPrefs.SetInt(GetPlayerPrefsKey(s_strDepth), m_depth);
            }
        }
    }

    public override void DeleteAll()
    {
        // Dirty state only changes whether a notice is logged; the deletion below always runs.
        if (!IsDirty)
        {
            Debug.Log("<color=yellow>TransformPlayerPrefs Delete not dirty</color>");
        }
        base.DeleteAll();
        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strTextureFile));
        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strAtlas));
        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strSprite));
        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strTragetTag1st));

        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strPositionX));
        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strPositionY));

        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strRotationX));
        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strRotationY));
        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strRotationZ));

        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strScaleX));
        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strScaleY));

        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strSizeX));
        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strSizeY));

        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strDepth));
    }

    public override void Copy(PlayerPrefsBase other, bool copyTag = true)
    {
        base.Copy(other, copyTag);
        // When other is a different PlayerPrefsBase type, only the base fields are copied and this
        // object's transform data stays as it was.
        TransformPlayerPrefsStruct trans = other as TransformPlayerPrefsStruct;
        if (trans != null)
        {
            m_textureFile = trans.m_textureFile;
            m_atlasFile = trans.m_atlasFile;
            m_spriteFile = trans.m_spriteFile;

            // Vector3 and Vector2 are value types, so later edits to either instance do not affect
            // the other.
            m_position = trans.m_position;
            m_rotation = trans.m_rotation;
            m_scale = trans.m_scale;
            m_size =  trans.m_size;
            m_tragetTag1st =  trans.m_tragetTag1st;
            m_depth = trans.m_depth;
        }
    }
}
