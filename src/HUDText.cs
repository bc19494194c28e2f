using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// HUD text used to display sudden hit points -- for example when the object gets hit.
/// </summary>

[AddComponentMenu("NGUI/Examples/HUD Text")]
public class HUDText : MonoBehaviour
{
	int counter = 0;

	public UIFont font;
	public float labelFontSize = 20f;
	public UILabel.Effect effect;

	public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(3f, 40f));
	public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(3f, 0f));
	public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f));

	/// <summary>
	/// time is when the entry was shown. stay is how long it waits before rising and fading.
	/// </summary>
	protected class Entry
	{
		public float time;
		public float stay;
		public float offset;
		public float val;
		public UILabel label;

		public float movementStart { get { return time + stay; } }
	}

	/// <summary>
	/// Compare two entries on the floaty text list.
	/// </summary>

	static int Comparison (Entry a, Entry b)
	{
		if (a.movementStart < b.movementStart) return -1;
		if (a.movementStart > b.movementStart) return 1;
		return 0;
	}

	List<Entry> mList = new List<Entry>();
	List<Entry> mUnused = new List<Entry>();

	/// <summary>
	/// Returns whether there is currently floaty text visible.
	/// </summary>

	public bool isVisible { get { return mList.Count != 0; } }

	UnityEngine.Keyframe[] offsets;
	UnityEngine.Keyframe[] alphas;
	UnityEngine.Keyframe[] scales;

	/// <summary>
	/// Optimization -- cache offsets.
	/// </summary>

	UnityEngine.Keyframe[] Offsets
	{
		get
		{
			// Keys are read once. Editing a curve later changes Evaluate but not the end times
			// used in Update.
			if (this.offsets == null)
			{
				this.offsets = offsetCurve.keys;
			}
			return this.offsets;
		}
	}

	/// <summary>
	/// Optimization -- cache alphas.
	/// </summary>

	UnityEngine.Keyframe[] Alphas
	{
		get
		{
			if (this.alphas == null)
			{
				this.alphas = alphaCurve.keys;
			}
			return this.alphas;
		}
	}

	/// <summary>
	/// Optimization -- cache scales.
	/// </summary>

	UnityEngine.Keyframe[] Scales
	{
		get
		{
			if (this.scales == null)
			{
				this.scales = scaleCurve.keys;
			}
			return this.scales;
		}
	}

	/// <summary>
	/// Create a new floaty text entry.
	/// </summary>

	Entry Create ()
	{
		if (mUnused.Count > 0)
		{
			// A reused label keeps the font, effect and name from when it was first made.
			Entry ent = mUnused[mUnused.Count - 1];
			mUnused.RemoveAt(mUnused.Count - 1);
			ent.time = Time.realtimeSinceStartup;
			ent.label.depth = NGUITools.CalculateNextDepth(gameObject);
			NGUITools.SetActive(ent.label.gameObject, true);
			ent.offset = 0f;
			mList.Add(ent);
			return ent;
		}

		Entry newEnt = new Entry();
		newEnt.time = Time.realtimeSinceStartup;

		newEnt.label = NGUITools.AddWidget<UILabel>(gameObject);
		newEnt.label.name = counter.ToString();
		newEnt.label.effectStyle = effect;
		newEnt.label.font = font;
		// Starts nearly invisible. Update sets the real scale on the next frame.
		newEnt.label.cachedTransform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		mList.Add(newEnt);
		counter++;
		return newEnt;
	}

	/// <summary>
	/// Delete the specified entry.
	/// </summary>

	void Delete (Entry ent)
	{
		mList.Remove(ent);
		mUnused.Add(ent);
		NGUITools.SetActive(ent.label.gameObject, false);
	}

	/// <summary>
	/// Add new floaty text.
	/// </summary>

	public void Add (object obj, Color c, float stayDuration)
	{
		if (!enabled) return;

		float time = Time.realtimeSinceStartup;

		// If this is a number, see if there is an existing label to update first
		bool isNumber = false;
		float amount = 0f;

		if (obj is float)
		{
			isNumber = true;
			amount = (float)obj;
		}
		else if (obj is int)
		{
			isNumber = true;
			amount = (int)obj;
		}

		if (isNumber)
		{
			// Zero amounts are never shown.
			if (amount == 0f) return;

			for (int i = mList.Count; i > 0; )
			{
				Entry ent = mList[--i];
				// Merges only into a same-sign number shown within the last second. For example,
				// -10 then -5 shows -15. Merging does not reset the entry's timing.
				if (ent.time + 1f < time) continue;
					
				if (ent.val != 0f)
				{
					if (ent.val < 0f && amount < 0f)
					{
						ent.val += amount;
						ent.label.text = Mathf.RoundToInt(ent.val).ToString();
						return;
					}
					else if (ent.val > 0f && amount > 0f)
					{
						ent.val += amount;
						ent.label.text = "+" + Mathf.RoundToInt(ent.val);
						return;
					}
				}
			}
		}

		Entry newEnt = Create();
		newEnt.stay = stayDuration;
		newEnt.label.color = c;
 
		newEnt.val = amount;

		if (isNumber)
		{
			// Positive numbers get a plus sign. 12.6 shows "+13", -4.4 shows "-4".
			newEnt.label.text = (amount < 0f) ? Mathf.RoundToInt(newEnt.val).ToString() : ("+" + Mathf.RoundToInt(newEnt.val));
		}
		else
		{
			newEnt.label.text = obj.ToString();
		}

		// Sort the list so that the text closest to the beginning of the movement curve is at the front
		mList.Sort(Comparison);
	}

	void OnDisable ()
	{
		for (int i = mList.Count; i > 0; )
		{
			Entry ent = mList[--i];

			if (ent.label != null)
			{
				// Entries whose label was destroyed are dropped. The others are hidden until
				// Update shows them again.
				ent.label.enabled = false;
			}
			else mList.RemoveAt(i);
		}
	}

	float time;
	float offsetEnd;
	float alphaEnd;
	float scalesEnd;
	float totalEnd;
	float offset = 0;
	Vector3 mTempVec = Vector3.zero;

	void Update ()
	{
		time = Time.realtimeSinceStartup;
		// Each curve needs at least one key, or this indexes -1.
		offsetEnd = Offsets[Offsets.Length - 1].time;
		alphaEnd = Alphas[Alphas.Length - 1].time;
		scalesEnd = Scales[Scales.Length - 1].time;
		totalEnd = Mathf.Max(scalesEnd, Mathf.Max(offsetEnd, alphaEnd));

		// Update existing floaty text and remove finished ones
		for (int i = mList.Count; i > 0; )
		{
			Entry ent = mList[--i];
			float animTime = time - ent.movementStart;
			ent.offset = offsetCurve.Evaluate(animTime);
			ent.label.alpha = alphaCurve.Evaluate(animTime);
			// Scale runs from creation time, not movementStart, so the pop-in plays during the
			// stay. It is clamped above zero.
			float scale = scaleCurve.Evaluate(time - ent.time) * labelFontSize;

			if (scale < 0.001f)
			{
				scale = 0.001f;
			}

			mTempVec.x = scale;
			mTempVec.y = scale;
			mTempVec.z = scale;
			ent.label.cachedTransform.localScale = mTempVec;
			// With the default curves, an entry is removed 3 seconds after its movement starts.
			if (animTime > totalEnd)
			{
				// This entry has finished -- remove it
				Delete(ent);
			}
			else ent.label.enabled = true;
		}

		// Update existing text positions
		offset = 0f;
		for (int i = mList.Count; i > 0; )
		{
			Entry ent = mList[--i];

			// Each label sits no lower than the previous one plus that label's rounded height, so
			// stacked labels do not overlap.
			offset = Mathf.Max(offset, ent.offset);
			mTempVec.x = 0f;
			mTempVec.y = offset;
			mTempVec.z = 0f;
			ent.label.cachedTransform.localPosition = mTempVec;

			offset += Mathf.Round(ent.label.cachedTransform.localScale.y);
		}
	}
}
