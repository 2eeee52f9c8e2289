/*
 * Returns the current scenario's rate data, with neutral defaults otherwise.
 */
using UnityEngine;

public class ScennarioController : EL_Singleton<ScennarioController> {

	public ScennarioList ScennarioDatas;

	public ScennarioData GetCurrentRate(){
		// Index 0, or any index out of range, yields rates of 1.
		if(StageController.sInstance.SenarioIndex<ScennarioDatas.Count 
			&& StageController.sInstance.SenarioIndex > 0){
			return ScennarioDatas[StageController.sInstance.SenarioIndex]; 
		}
		else{
			ScennarioData rtn = new ScennarioData();
			rtn.DamageRate = 1;
			rtn.Index = 1;
			rtn.LifeRate = 1;
			return rtn;
		}

	}
}
