/*
 * Spawns and tracks enemies for each stage sequence, driven by flags that killed enemies leave
 * behind. CheckPopEnemy reads the current sequence's spawner list from master data and queues each
 * spawner whose pop flags are met, once, as an EnemyWaitTable. FixedUpdate counts each queued
 * delay down and calls CreateEnemy, which builds the enemy, its AI operations and its birth
 * effect. When an enemy dies, OnEnemyDestroy scores it, records its flag in SetFlagList and calls
 * PopNext, which checks the sequence's end flags and then re-runs CheckPopEnemy so newly unlocked
 * spawners are queued. GameStart or StepStart must run first, since they create SetFlagList and
 * CreatedSpawnerIDList.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class EnemyGenerator : EL_Singleton<EnemyGenerator>, IGameController
{
    /// <summary>
    /// Live enemies: CreateEnemy adds each built enemy and OnEnemyDestroy removes it.
    /// </summary>
    public List<EnemyController> Enemies;
    /// <summary>
    /// Each read clears and refills the same outOfViewEnemies list with the objects of enemies
    /// whose IsRendering is false, so a list a caller kept from an earlier read changes on the next
    /// read.
    /// </summary>
    public List<GameObject> OutOfViewEnemies {
        get {
            outOfViewEnemies.Clear ();

            foreach (EnemyController e in Enemies) {
                if (!e.IsRendering) {
                    outOfViewEnemies.Add (e.gameObject);
                }
            }

            return outOfViewEnemies;
        }
    }
    public List<GameObject> outOfViewEnemies;
    /// <summary>
    /// Seconds since the last counted hit; FixedUpdate advances it and OnCombo resets it.
    /// </summary>
    public float comboTime = 0f;
    /// <summary>
    /// Combo window in seconds: a hit within 3 s of the previous one extends the combo, and
    /// FixedUpdate drops the combo once 3 s pass without one.
    /// </summary>
    public float ComboTime = 3;
    public int combo = 0;

    /// <summary>
    /// Indexes into the current sequence's SpawnerList that have already been queued, so
    /// checkPopFlag never queues a spawner twice.
    /// </summary>
    public List<int> CreatedSpawnerIDList;

    public int KillCount;

    public Transform BornPoint;
    public List<EnemyWaitTable> EnemyWaitList;

    /// <summary>
    /// Flags left by killed enemies, plus -999 after a warning; duplicates are kept, and the flag
    /// checks count each value once.
    /// </summary>
    private List<int> SetFlagList;
    /// <summary>
    /// Guards PopNext so only one delayed game clear coroutine starts.
    /// </summary>
    private bool gameClearStarted;

    public AITableData aiTableData;

    /// <summary>
    /// Creates the wait list once; GameStart leaves it as is, while StepStart replaces it.
    /// </summary>
    protected override void Initialize()
    {
        EnemyWaitList = new List<EnemyWaitTable>();
    }

    /// <summary>
    /// The fresh flag and spawner lists must exist before CheckPopEnemy and checkPopFlag read them.
    /// </summary>
    public void GameStart()
    {
        SetFlagList = new List<int>();
        CreatedSpawnerIDList = new List<int>();
        KillCount = 0;
        gameClearStarted = false;

        CheckPopEnemy ();
    }
    
    /// <summary>
    /// Nothing happens here on stop; GameManager.GameStop clears the TrashManager objects that
    /// CreateEnemy registers.
    /// </summary>
    public void GameStop()
    {
        ;
    }
    
    /// <summary>
    /// Resets per-step state, including the wait list but not gameClearStarted, then queues the
    /// step's first spawners.
    /// </summary>
    public void StepStart()
    {
        SetFlagList = new List<int>();
		CreatedSpawnerIDList = new List<int>();
		EnemyWaitList = new List<EnemyWaitTable>();
        KillCount = 0;

        CheckPopEnemy();
    }

    /// <summary>
    /// With ComboTime 3, hits 1 s apart give combo 1, 2, 3; the count shows from the second hit on,
    /// and StageScore.Combo keeps the best reached. A hit arriving when comboTime is not below
    /// ComboTime changes nothing.
    /// </summary>
    public void OnCombo() {
        if (comboTime < ComboTime) {
            comboTime = 0;
            ++combo;
            if (combo > 1) {
                GUIManager.GetMenu<Menu_GameFace>().SetComboCount(combo);
                EL_Singleton<ScoreController>.GetInstance().StageScore.Combo =
                    Mathf.Max(EL_Singleton<ScoreController>.GetInstance().StageScore.Combo, combo);
            }
        }
    }

    public void OnEnemyDestroy(EnemyController enemy)
    {
        // Moving the body to the Ignore Raycast layer and disabling the head collider take the
        // dying enemy out of default raycasts and head hit detection.
        enemy.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        enemy.Head.collider.enabled = false;
        
        EL_Singleton<ScoreController>.GetInstance ().StageScore.Kill ++;
        // Example: an enemy Score of 100, a head shot and a scenario ScoreRate of 2 add 100 × 1.5
        // × 2 = 300. The cast truncates, so 101 × 1.5 × 1 = 151.5 adds 151.
        EL_Singleton<ScoreController>.GetInstance ().StageScore.Score += (int)((float)enemy.Score * ((enemy.AI.IsHeadShoted)? 1.5f : 1.0f) * EL_Singleton<DataSetList<int,ScennarioData>>.GetInstance ()[StageController.sInstance.SenarioIndex].ScoreRate);
        GUIManager.GetMenu<Menu_GameFace> ().SetScore (EL_Singleton<ScoreController>.GetInstance ().StageScore.Score);

        // Each of these types also counts toward the general DEFEAT achievement below; any other
        // type counts only there.
        switch (enemy.Type) {
        case EnemyType.Bomb:
            EL_Singleton<AchievementController>.GetInstance().UpdateState(AchievementCondition.DEFEAT_CHIBI);
            break;
        case EnemyType.Boss:
            EL_Singleton<AchievementController>.GetInstance().UpdateState(AchievementCondition.DEFEAT_DEKABUTU);
            break;
        case EnemyType.Normal:
            EL_Singleton<AchievementController>.GetInstance().UpdateState(AchievementCondition.DEFEAT_SOLDIER);
            break;
        }
        EL_Singleton<AchievementController>.GetInstance().UpdateState(AchievementCondition.DEFEAT);
        
        // PopNext and checkPopFlag test this recorded flag to end the sequence or unlock further
        // spawners.
        SetFlagList.Add(enemy.SetFlag);
        KillCount++;

        // The enemy is removed before PopNext, so the list holds only living enemies when the next
        // spawners are checked.
        Enemies.Remove(enemy);
        // During the tutorial no new spawners are checked; the tutorial advances after 2 s
        // instead.
        if (!Tutorial.IsRunning) {
            PopNext();
        }
        else {
            Tutorial.MoveNext(2f);
        }
    }
    
    /// <summary>
    /// Called after each kill and after a warning. It ends the sequence if its end flags are met,
    /// then always re-runs CheckPopEnemy.
    /// </summary>
    public void PopNext()
    {
        int currentStage = StageController.sInstance.CurrentStageIndex;
        int currentSequence = StageController.sInstance.CurrentSequenceIndex;
        
        List<SpawnerData> sdl = MasterAccessor.Stage.stageList[currentStage].SequenceList[currentSequence].SpawnerList;
        
        if (CheckSequenceEnd(currentStage, currentSequence)) {
            // SequenceClear同等
            StagePropertyData sStage = EL_Singleton<StagePropertyList>.GetInstance ().GetStageByID (currentStage);
            if (sStage != null) {
                // A stage with no move path left for this sequence is the last one, and the game
                // clears once, after a 7-second delay, however many kills follow.
                if (sStage.movePath.Count > currentSequence) {
                    StageController.sInstance.OnSequenceClear (sStage.movePath [currentSequence]);
                } else if (!gameClearStarted) {
                    gameClearStarted = true;
                    StartCoroutine (DoGameClear ());
                }
            } else {
                Debug.Log ("sequenceCleared");
            }
        }
        
        CheckPopEnemy ();
    }

    /// <summary>
    /// Waits 7 s of scaled time before telling the stage controller that the game is cleared.
    /// </summary>
    IEnumerator DoGameClear() {
        yield return new WaitForSeconds (7.0f);
        StageController.sInstance.GameClear();
    }
    
    /// <summary>
    /// Runs only while Status is Playing or Tutorial, so pause, stop and the WaitPlaying door phase
    /// freeze both the combo timer and the spawn delays. Inside FixedUpdate, Time.deltaTime gives
    /// the fixed step length.
    /// </summary>
    void FixedUpdate()
    {
        if (GameManager.Status == GameStatus.Playing || GameManager.Status == GameStatus.Tutorial) {
            
            comboTime += Time.deltaTime;
            if (comboTime > ComboTime) {
                comboTime = 0;
                combo = 0;
                GUIManager.GetMenu<Menu_GameFace>().HideComboCount();
            }
            
            
            // Spawned entries stay in the list marked Created instead of being removed; an entry
            // with delay 0 is created on its first step.
            foreach(EnemyWaitTable e in EnemyWaitList) {
                if (e.Created) continue;
                
                e.Delay -= Time.deltaTime;
                if (e.Delay <= 0) {
                    e.Created = true;
                    CreateEnemy(e);
                }
            }
        }
    }

    /// <summary>
    /// Queues every spawner of the current sequence whose conditions hold and which has not been
    /// queued yet.
    /// </summary>
    public void CheckPopEnemy()
    {
        int currentStage = StageController.sInstance.CurrentStageIndex;
        int currentSequence = StageController.sInstance.CurrentSequenceIndex;

        List<SpawnerData> sdl = MasterAccessor.Stage.stageList[currentStage].SequenceList[currentSequence].SpawnerList;

        // A sequence whose only spawner is named "Null" has no enemies, so it counts as cleared at
        // once. Unlike PopNext, a last sequence here calls GameClear immediately, without the 7 s
        // delay.
        if (sdl.Count == 1 && sdl[0].enemyName == "Null") {
			// SequenceClear同等
			StagePropertyData sStage = EL_Singleton<StagePropertyList>.GetInstance ().GetStageByID (currentStage);
			if (sStage != null) {
				if (sStage.movePath.Count > currentSequence) {
					StageController.sInstance.OnSequenceClear (sStage.movePath [currentSequence]);
				} else {
					StageController.sInstance.GameClear ();
				}
			} else {
				Debug.Log ("sequenceCleared");
			}
        } else {
            for(int i = 0; i < sdl.Count; i++) {
                if (checkPopFlag(sdl, i)) {
                    string spawnerName = sdl[i].spawnerName;
                    // The spawner's spawnerName must match the name of a SpawnPoint in the current
                    // stage info; that point's position and local rotation become the birth pose.
                    SpawnPoint sp = StageController.sInstance.CurrentStageInfo.SpawnPoints.Find(delegate (SpawnPoint item) {
                            return item.name == spawnerName;
                        }
                    );

                    Vector3 BornPos = sp.transform.position;
                    Quaternion BornRot = sp.transform.localRotation;
                    
                    EnemyWaitTable EWT = new EnemyWaitTable(BornPos, BornRot, sdl[i].enemyName, sdl[i].delay, 
                                                            sdl[i].AIName, sdl[i].AILoopType, sdl[i].setFlagID, sdl[i].IgnorBirth);
                    
                    // The index is recorded when the spawner is queued, not when it spawns, so
                    // later checks skip it even before its delay runs out.
                    EnemyWaitList.Add(EWT);
                    CreatedSpawnerIDList.Add(i);
                }
            }
        }
    }
    
    /// <summary>
    /// Returns true when the spawner at checkIndex is not yet queued and its pop flags are met:
    /// with no flags it is met at once, OR needs any one flag and AND needs all of them.
    /// </summary>
    private bool checkPopFlag(List<SpawnerData> spawnerList, int checkIndex) {
        // すでに生成済みならブレイク
        for(int i = 0; i < CreatedSpawnerIDList.Count; i++) {
            if (CreatedSpawnerIDList[i] == checkIndex) {
                return false;
            }
        }
        
        List<int> popFlagIDs = spawnerList[checkIndex].GetPopFlagIDs();
        PopFlagCondition flagCondition = spawnerList[checkIndex].GetPopFlagCondition();
        
        if (popFlagIDs.Count == 0) return true;
 
        // Example: pop flags {3, 5} with SetFlagList {3, 3, 5} count 3 once and 5 once, giving 2,
        // which meets AND.
        int countCreates = 0;
        for(int i = 0; i < SetFlagList.Count; i++) {
            for(int j = 0; j < popFlagIDs.Count; j++) {
                // A flag set by several kills counts once, at its first entry, so AND needs every
                // distinct flag.
                if (SetFlagList[i] == popFlagIDs[j] && SetFlagList.IndexOf(SetFlagList[i]) == i) countCreates ++;
            }
        }
        
        if (flagCondition == PopFlagCondition.OR) {
            if (countCreates >= 1)
                return true;
            else
                return false;
        }
        else if (flagCondition == PopFlagCondition.AND) {
            if (countCreates == popFlagIDs.Count)
                return true;
            else
                return false;
        }
        // Any other condition value is logged and treated as not met.
        Debug.LogError("PopFlagCondition is unknown");
        
        return false;
    }
    
    /// <summary>
    /// Shows the warning logo, then after 3 s appends -999 to SetFlagList and calls PopNext.
    /// Spawners or end flags that list -999 therefore go ahead only once the warning has played.
    /// </summary>
    private IEnumerator ShowWarning() {
        GUIManager.GetMenu<Popup_WarningLogo>().Open("Default");
        yield return new WaitForSeconds(3f);

        SetFlagList.Add(-999);
        PopNext();
    }

    private void CreateEnemy(EnemyWaitTable waitTable)
    {

        // A "Warning" entry makes no enemy and adds nothing to Enemies; it only starts
        // ShowWarning.
        if (waitTable.PrefabName == "Warning")
        {
            StartCoroutine(ShowWarning());
        }
        else
        {
            // PrefabName must end in two digits: "Soldier03" gives colour 3 and base "Soldier",
            // loads "Enemies/Soldier00" and sets ID "Soldier03". Convert.ToInt32 throws a
            // FormatException if those two characters are not a number.
            int color = Convert.ToInt32(waitTable.PrefabName.Substring(waitTable.PrefabName.Length - 2));
            string prefabName = waitTable.PrefabName.Substring(0, waitTable.PrefabName.Length - 2);
            GameObject prefab = (GameObject)Resources.Load("Enemies/" + prefabName + "00", typeof(GameObject));
            // The target is set on the loaded prefab before Instantiate, so the copy made from it
            // starts aimed at the player.
            prefab.GetComponent<AIController>().target = EL_Singleton<PlayerController>.GetInstance().transform;


            GameObject enemyContainer = (GameObject)GameObject.Instantiate(prefab);
            AIController AI = enemyContainer.GetComponent<AIController>();
            // The AI table is created on the new instance before its operation controller gets the
            // spawner's operations and loop type.
            AI.CreateAITable();
			
            SetEnemyAI(AI.OperationController, waitTable.AIName);
            AI.OperationController.LoopType = waitTable.operationLoopType;

            EnemyController enemy = enemyContainer.GetComponent<EnemyController>();
            enemy.ChangeColor(color);
            enemy.ID = prefabName + color.ToString("00");

            // With a birth effect, the enemy is parented under the effect and only the effect goes
            // to TrashManager, so clearing the effect removes both. The effect is a root object,
            // so its local position is the born point in world space.
            if(waitTable.IgnorBirth == false && enemy.GetComponent<EnemyBirth>() != null){
                GameObject eBirth = (GameObject)GameObject.Instantiate(enemy.GetComponent<EnemyBirth>().BirthPointEffectPrefab);
                enemyContainer.transform.parent = eBirth.transform;
                TrashManager.Push(eBirth, TrashType.Enemy);

                eBirth.transform.localPosition = waitTable.BornPoint;
                enemyContainer.transform.localRotation = waitTable.BornRotation;
            }
            else{
                // Without a birth effect, the EnemyBirth component is removed, and the enemy
                // itself is tracked by TrashManager and placed directly.
                GameObject.Destroy(enemy.GetComponent<EnemyBirth>());
                TrashManager.Push(enemyContainer, TrashType.Enemy);

                enemyContainer.transform.position = waitTable.BornPoint;
                enemyContainer.transform.localRotation = waitTable.BornRotation;
                Debug.Log(enemyContainer.transform.position);
            }

            // Copied so that OnEnemyDestroy can record this enemy's flag when it dies.
            enemy.SetFlag = waitTable.SetFlag;
            Enemies.Add(enemy);
        }
    }

    /// <summary>
    /// Finds the AI entry by id and adds one operation per action step, in order. An unknown id is
    /// logged and leaves the controller with no operations added.
    /// </summary>
    private void SetEnemyAI(AIOperationController oc, string AIName) {
        EnemyAIData ead = MasterAccessor.EnemyAI.enemyAIList.Find(delegate (EnemyAIData item) {
                return item.id == AIName;
            }
        );
        if (ead == null) {
            Debug.LogError("AI Name Not Found! " + AIName);
            return;
        }

        for (int i = 0; i < ead.enemyActionSteps.Count; i++) {
            oc.AddOperation(GetOperationFromActionName(ead.enemyActionSteps[i].actionName));
        }
    }
    
    /// <summary>
    /// Looks the name up in AIIdles, AIJumps, AIMoves, AIShoots, AIBarrages, AISuisides, AIAims and
    /// AINothings, in that order, and the first table holding it wins. An unmatched name is logged
    /// and null is returned, which SetEnemyAI passes on to AddOperation.
    /// </summary>
    private AIOperationBase GetOperationFromActionName(string action) {
        if (aiTableData.AIIdles.ContainsKey(action)) {
            return new AIOperationIdle() {MinDelay = aiTableData.AIIdles[action].MinDelay, MaxDelay = aiTableData.AIIdles[action].MaxDelay};
        }
        else if (aiTableData.AIJumps.ContainsKey(action)) {
            return new AIOperationJump() {Times = aiTableData.AIJumps[action].Times, Paths = aiTableData.AIJumps[action].getPathList()};
        }
        else if (aiTableData.AIMoves.ContainsKey(action)) {
            return new AIOperationMove() {Target = aiTableData.AIMoves[action].Target};
        }
        else if (aiTableData.AIShoots.ContainsKey(action)) {
            return new AIOperationShoot() {MinCount = aiTableData.AIShoots[action].MinCount, MaxCount = aiTableData.AIShoots[action].MaxCount};
        }
        else if (aiTableData.AIBarrages.ContainsKey(action)) {
            return new AIOperationBarrage() {Bullet = aiTableData.AIBarrages[action].Bullet, MinCount = aiTableData.AIBarrages[action].MinCount, MaxCount = aiTableData.AIBarrages[action].MaxCount};
        }
        else if (aiTableData.AISuisides.ContainsKey(action)) {
            return new AIOperationSuside() {Time = aiTableData.AISuisides[action].time, Path = aiTableData.AISuisides[action].Path};
        }
        else if (aiTableData.AIAims.ContainsKey(action)) {
            return new AIOperationAim() {MinDelay = aiTableData.AIAims[action].MinDelay, MaxDelay = aiTableData.AIAims[action].MaxDelay};
        }
        else if (aiTableData.AINothings.ContainsKey(action)) {
            return new AIOperationNothing() {MinDelay = aiTableData.AINothings[action].MinDelay, MaxDelay = aiTableData.AINothings[action].MaxDelay};
        }
        Debug.LogError("AI Action Name Not Found!! " + action);
        return null;
    }
    
    /// <summary>
    /// Counts the stage property's end flags once per distinct flag, as checkPopFlag does. With no
    /// end flags, AND is met at once while OR never is.
    /// </summary>
    private bool CheckSequenceEnd(int stage, int sequence) {
        ParsedEndFlag pef = MasterAccessor.StageProperty.stagePropertyList[stage].GetParsedEndFlag(sequence);
        int countCreates = 0;
        for(int i = 0; i < SetFlagList.Count; i++) {
            for(int j = 0; j < pef.endFlags.Count; j++) {
                if (SetFlagList[i] == pef.endFlags[j] && SetFlagList.IndexOf(SetFlagList[i]) == i) countCreates ++;
            }
        }
        
        if (pef.condition == EndFlagCondition.OR) {
            if (countCreates >= 1)
                return true;
            else
                return false;
        }
        else if (pef.condition == EndFlagCondition.AND) {
            if (countCreates == pef.endFlags.Count)
                return true;
            else
                return false;
        }
        // An unknown condition is logged and counts as not ended.
        Debug.LogError("Parsed End Flag Condition is unknown");
        
        return false;
    }

    /// <summary>
    /// The remaining IGameController hooks do no work here; pausing acts through
    /// GameManager.Status, which FixedUpdate checks.
    /// </summary>
    public void GamePause()
    {
    }

    public void GameResume()
    {
    }

    public void GameClear()
    {
    }

    public void GameOver()
    {
    }
}

/// <summary>
/// A queued spawn request built by CheckPopEnemy. FixedUpdate counts Delay down and sets Created
/// just before calling CreateEnemy, and the entry stays in the list until the list is replaced.
/// </summary>
[Serializable]
public class EnemyWaitTable
{
    public Vector3 BornPoint;
    public Quaternion BornRotation;
    public string PrefabName;
    public float Delay;
    public string AIName;
    public OperationLoopType operationLoopType;
    public int SetFlag;
    public bool IgnorBirth;
    public bool Created;

    public EnemyWaitTable(Vector3 pos, Quaternion rot, string name, float delay, string aiName, OperationLoopType olt, int setflag, bool ignorBirth)
    {
        BornPoint = pos;
        BornRotation = rot;
        PrefabName = name;
        Delay = delay;
        AIName = aiName;
        operationLoopType = olt;
        SetFlag = setflag;
        IgnorBirth = ignorBirth;
        Created = false;
    }
}
