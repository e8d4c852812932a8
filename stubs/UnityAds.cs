// Stand-in for the Unity Ads network. The game calls none of its members.
using UnityEngine;

public class UnityAds : MonoBehaviour
{
}
