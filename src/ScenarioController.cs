/*
 * Holds a reference to the stage controller and nothing else.
 */
using UnityEngine;

public class ScenarioController : MonoBehaviour
{
	public StageController Stage;
}
