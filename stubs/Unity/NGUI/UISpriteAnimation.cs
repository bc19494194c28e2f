// Stand-in for the NGUI UI kit's frame animations (UISpriteAnimation, TypewriterEffect): they step over frames of the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Shows the atlas sprites whose names start with namePrefix in turn, framesPerSecond a second.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;

    UISprite mSprite;
    float mDelta = 0f;
    int mIndex = 0;
    bool mActive = true;
    List<string> mSpriteNames = new List<string>();

    public bool isPlaying { get { return mActive; } }

    void Start()
    {
        RebuildSpriteList();
    }

    void Update()
    {
        if (!mActive || mSpriteNames.Count <= 1 || framesPerSecond <= 0f) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        // This stub catches up as many frames as the elapsed time covers and never calls
        // MakePixelPerfect; NGUI's UISpriteAnimation advances at most one frame per Update and
        // makes the sprite pixel-perfect after each change.
        while (rate < mDelta)
        {
            mDelta -= rate;
            if (++mIndex >= mSpriteNames.Count)
            {
                mIndex = 0;
                mActive = loop;
            }
            if (mActive && mSprite != null) mSprite.spriteName = mSpriteNames[mIndex];
        }
    }

    void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite == null || mSprite.atlas == null) return;
        List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;
        for (int i = 0; i < sprites.Count; ++i)
        {
            if (sprites[i] != null && (string.IsNullOrEmpty(namePrefix) || sprites[i].name.StartsWith(namePrefix))) mSpriteNames.Add(sprites[i].name);
        }
        mSpriteNames.Sort();
    }

    public void Reset()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        RebuildSpriteList();
        if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
    }
}

/// <summary>Types the label's text in, charsPerSecond characters a second, then removes itself.</summary>
public class TypewriterEffect : MonoBehaviour
{
    public enum WriteType
    {
        Char,
        Line,
    }

    public int charsPerSecond = 40;
    /// <summary>Kept as set; both kinds type character by character at charsPerSecond.</summary>
    public WriteType m_WriteType = WriteType.Char;

    UILabel mLabel;
    string mText;
    int mOffset = 0;
    float mNextChar = 0f;

    void Update()
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            if (mLabel == null)
            {
                Destroy(this);
                return;
            }
            mText = mLabel.processedText;
            mOffset = 0;
            mNextChar = 0f;
            mLabel.text = "";
        }
        if (mOffset >= mText.Length)
        {
            mLabel.text = mText;
            Destroy(this);
            return;
        }
        mNextChar -= Time.deltaTime;
        while (mNextChar <= 0f && mOffset < mText.Length)
        {
            mNextChar += 1f / Mathf.Max(1, charsPerSecond);
            ++mOffset;
        }
        mLabel.text = mText.Substring(0, mOffset);
    }
}
