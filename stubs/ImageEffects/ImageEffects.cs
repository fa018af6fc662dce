// Stand-ins for Unity's image effects Bloom and Vignetting (camera effects): plain behaviours that
// can be enabled and disabled; nothing is drawn.
using UnityEngine;

public class Bloom : MonoBehaviour
{
}

public class Vignetting : MonoBehaviour
{
}
