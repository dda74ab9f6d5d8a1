/*
 * Declares an empty Unity component that adds no fields or behavior when attached.
 */
using UnityEngine;

public class char_aux_audio : MonoBehaviour
{
}
