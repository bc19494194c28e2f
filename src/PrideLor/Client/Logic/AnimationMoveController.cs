using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Logic
{
    public class AnimationMoveController : MonoBehaviour
    {
    }
}
