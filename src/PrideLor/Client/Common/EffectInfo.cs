/*
 * Plain data holders for effects: EffectBase keeps the name, attach part and two game objects, and
 * each subclass adds its own fields, such as gene, ID and priority, a transform with position, or
 * an upgrade byte.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public class EffectBase
    {
        public string EffectName = string.Empty;
        public EffectPart AttachPart = null;
        public GameObject EffectMain = null;
        public GameObject EffectAux = null;
    }

    public class EffectElem : EffectBase
    {
        public ushort GeneID = 0;
        public int EffectID = 0;
        public int EffectPriority = 0;
    }

    // 主界面互动特效
    public class EffectElemTuanhui : EffectBase
    {
        public ushort nEffectId = 0;
        public Transform tf;
        public Vector3 Pos = Vector3.zero;
    }

    // 宠物升级特效
    public class EffectElemPetUpgrade : EffectBase
    {
        public byte m_nUpgrade = 0;
    }
}
