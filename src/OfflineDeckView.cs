/*
 * Deck view with no behaviour beyond its base binding and dirty reset.
 */
using UnityEngine;
public class OfflineDeckView : OfflineDeckViewViewBase
{

}
