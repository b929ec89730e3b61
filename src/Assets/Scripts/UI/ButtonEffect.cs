/*
 * When a UIButton on the same object is clicked, plays a press animation and a sound, each
 * switchable by its flag.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour {
    public bool NeedSoundEffect = true;
    public bool NeedAnimation = true;
	// Use this for initialization
	void Start () {
		UIButton button = gameObject.GetComponent<UIButton>();
		if(button != null)
		{
            // EventDelegate calls the method by its name string, so renaming OnButtonEffect breaks
            // the click hook.
            button.onClick.Add(new EventDelegate(this, "OnButtonEffect"));
		}
	}

    void OnButtonEffect()
    {
        if (NeedAnimation)
        {
            Animation animation = gameObject.GetComponent<Animation>();
            // The Animation component and its clip from Resources "Animation/Button" are created
            // on the first click and reused afterwards. If an Animation already exists, its own
            // clip plays instead.
            if (animation == null)
            {
                animation = gameObject.AddComponent<Animation>();
                animation.clip = (Instantiate(Resources.Load("Animation/Button")) as AnimationClip);
				animation.AddClip(animation.clip, "Button(Clone)");
            }
			
			animation.Play();
        }

        if (NeedSoundEffect)
        {
			Common.PlaySoundEffect("Common:button");
        }


    }
}
