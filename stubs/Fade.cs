// Stand-in for the outside Fade component: a field of Sprite2DBGImageScript has this type and nothing calls it.
using UnityEngine;

public class Fade : MonoBehaviour
{
}
