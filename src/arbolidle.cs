/*
 * Animator state behaviour with no overridden callbacks, so its states gain no extra logic.
 */
using UnityEngine;

public class arbolidle : StateMachineBehaviour
{
}
