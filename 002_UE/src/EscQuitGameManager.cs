/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using Assets.Scripts.UI_Scripts.UiManager;
using DevelopTools;
using Effect_Script;
using Assets.Scripts.Boss_Level;

public class EscQuitGameManager : MonoBehaviour {
}
