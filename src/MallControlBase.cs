/*
 * Declares an empty MonoBehaviour with no fields or methods, so attaching it adds no behaviour.
 */
using UnityEngine;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Pet;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mall;

public class MallControlBase : MonoBehaviour
{

}
