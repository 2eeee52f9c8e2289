/*
 * Keeps the base behaviour unchanged: starting it only opens its dialog when set.
 */
using UnityEngine;

public class TutorialStep6 : TutorialStep {
}
