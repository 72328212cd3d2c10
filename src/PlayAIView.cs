/*
 * Adds nothing to its base, which resolves PlayerController for its model.
 */
using UnityEngine;
#pragma warning disable 414, 168
public class PlayAIView : PlayAIViewViewBase {
}
