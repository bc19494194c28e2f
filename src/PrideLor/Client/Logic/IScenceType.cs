/*
 * Abstract base for scene behaviours: subclasses supply a coroutine run on player entry and may
 * override release, which does nothing by default.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Player;
using UnityEngine;

namespace PrideLor.Client.Logic
{
	/// <summary>
	/// CLASS:				IScenceType
	/// CREATED:			2014/02/07
	/// DESCRIPTION:	一个专门用于异步载入场景的工具类
	/// </summary>
	public abstract class IScenceType : NetMonoBehaviour, IScene
	{
        public abstract IEnumerator IEPlayerEnterScene(bool bNewStyle);

        public virtual void OnReleaseScene() { }
	}
}
