// Stand-in for the Orthello 2D plug-in's sprite batch: nothing is drawn.
using UnityEngine;

public class OTSpriteBatch : MonoBehaviour
{
}
