// Stand-in for NGUI (global namespace, as NGUI has it): a small working replacement for the
// widgets, panels, buttons, event delegates and alpha tween that the app's scripts use.
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint topAnchor = new AnchorPoint();

	float mAlpha = 1f;

	/// <summary>Alpha stays within 0 and 1.</summary>
	public virtual float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp(value, 0f, 1f); } }
}

public class UIWidget : UIRect
{
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;

	public override float alpha { get { return color.a; } set { color.a = Mathf.Clamp(value, 0f, 1f); } }
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : UIRect
{
	public Vector4 baseClipRegion;
	public Vector2 clipSoftness = new Vector2(4f, 4f);

	/// <summary>The clip region's size.</summary>
	public float width { get { return baseClipRegion.z; } }

	public float height { get { return baseClipRegion.w; } }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

/// <summary>A click runs its onClick delegates.</summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	/// <summary>Adds the callback unless the list holds it already.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate found = list.Find(d => d.callback.Equals(callback));
		if (found != null) return found;
		found = new EventDelegate(callback);
		list.Add(found);
		return found;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		return list.RemoveAll(d => d.callback.Equals(callback)) > 0;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

/// <summary>Fades the alpha of the widget or panel on its object from `from` to `to`.</summary>
public class TweenAlpha : MonoBehaviour
{
	public float from = 0f;
	public float to = 1f;
	public float duration = 1f;

	float factor;
	Direction direction = Direction.Toggle;

	public void PlayForward() { direction = Direction.Forward; }

	public void PlayReverse() { direction = Direction.Reverse; }

	void Update()
	{
		if (direction == Direction.Toggle) return;
		factor = Mathf.Clamp(factor + (int)direction * Time.deltaTime / duration, 0f, 1f);
		GetComponent<UIRect>().alpha = from + (to - from) * factor;
		if (factor == 0f || factor == 1f) direction = Direction.Toggle;
	}
}
