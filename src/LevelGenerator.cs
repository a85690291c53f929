/*
 * Runs a building stage in which marked blocks are taken out of a structure and the player must
 * carry each one back to its slot. Start applies the difficulty tolerances. LoadLvl shows the
 * current stage and parks the hook, GetMassive collects the stage's wall and cell blocks,
 * Randomize hides some of them and queues them in wallsListD and cellsListD, and GetNewBlockWall
 * hands the first queued wall to the carrier. On each Play frame, Update calls MissionCheck until
 * a drop is close enough; FinishMission then sets Pass and finish, and FinishRotate eases the
 * block into its slot and fetches the next one, walls first, then cells. When both queues are
 * empty, the stage ends through ChangeBuild or newChange.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;

public class LevelGenerator : MonoBehaviour {

    private static LevelGenerator _instance;
    [Header("Генерация уровня")]
    public Transform[] cellsG; // массив задействованных блоков
    public Transform[] wallsG;
    public List<GameObject> cellsListA; // массив созданных блоков в данной башенке
    public List<GameObject> cellsListD; // массив блоков, которые будет генерировать данный уровень
    public List<GameObject> wallsListA;
    public List<GameObject> wallsListD;
    /// <summary>
    /// How many walls and how many cells Randomize removes: 1 on bridge 9, otherwise 2.
    /// </summary>
    public int RandomK;
    public int RandomLow;
    public int RandomHight;
    /// <summary>
    /// Counts the blocks accepted so far by the crane branch of Randomize.
    /// </summary>
    public int currentK;
    public int CurrentLvl; // номер текущего уровня
    public CreatorObj creatorObj; //текущий создаваемый блок
    public TransportObj transportObj; //текущий блок взятый в капчу
    public GameObject TopHookPos; //брама
    [Header("объекты")]
    public Transform[] MissionObjCell;
    public Transform[] MissionObjWall;
    public GameObject[] lvlObject;
    public GameObject[] transportsObj;
    public Material AlphaMat;
    public Transform[] StartPos;
    public GameObject towerCrane;
    public GameObject hook;
    public GameObject TcScreen;
    public GameObject cSreen;
    public GameObject[] cranePos;
    /// <summary>
    /// Blocks whose world position lies within radius / 2 of the origin are hidden by Randomize.
    /// This is integer division, so radius 5 gives 2.
    /// </summary>
    public int radius;
    public GameObject[] Glass;
    public GameObject[] Ceilings;
    public GameObject[] CameraPos;
    public GameObject CameraLook;
    [Header("объекты")]
    public float HardnessDistance; // сложность, проще говоря
    /// <summary>
    /// Per-axis limits used by MissionCheck: hDistance on y, lDistance on z, wDistance on x, and
    /// yRot in degrees on the z angle.
    /// </summary>
    public float hDistance;
    public float lDistance;
    public float wDistance;
    public float yRot;
    public bool finish; // флаги контроля генерации
    /// <summary>
    /// Set once a drop is accepted. While it is set, Update stops calling MissionCheck and instead
    /// eases the block, provided finish is also set.
    /// </summary>
    public bool Pass;
    private Transform Temp;
    private Vector3 pos; // данные позиции для указанного уровня
    private Quaternion rot; // данные поворота для указанного уровня
    private Vector3 scale; // данные маштаба для указанного уровня
    private bool wallorcell = true; // переключатель вариантов строения "стена" и "клетка"
    private float timer;
    /// <summary>
    /// Set by LoadLvl for stages above 15; it switches Randomize to its distance-filtered picking.
    /// </summary>
    private bool craneState;
    public GameObject GlassButton;
    public Text StartText;
    public GrabTheRope GR;

    /// <summary>
    /// Lazy singleton: the first access searches the scene for a LevelGenerator and caches it. If
    /// none exists, it returns null and searches again on the next access.
    /// </summary>
    public static LevelGenerator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelGenerator>();
            }
            return _instance;
        }
    }


    /// <summary>
    /// Both arrays hold the parent's own Transform as well as its descendants. Both are indexed by
    /// CurrentLvl, so LoadLvl must run first.
    /// </summary>
    public void GetMassive()
    {
        cellsG = MissionObjCell[CurrentLvl].GetComponentsInChildren<Transform>();
        wallsG = MissionObjWall[CurrentLvl].GetComponentsInChildren<Transform>();
    }


    /// <summary>
    /// Easy allows 7 units overall, 5 per axis and 40°; loadHard tightens these to 5, 3 and 30°.
    /// </summary>
    public void loadEasy() // параметры генерации
    {
        hDistance = 5f;
        HardnessDistance = 7f;
        lDistance = 5f;
        wDistance = 5f;
        yRot = 40f;
    }


    public void loadHard() // параметры генерации
    {
        hDistance = 3f;
        HardnessDistance = 5f;
        lDistance = 3f;
        wDistance = 3f;
        yRot = 30f;
    }


    public void Randomize() // рандомное выключение элементов 
    {
        if (GameManager.Instance.CurrentBridge == 9)
        {
            RandomK = 1;
        }
        else
        {
            RandomK = 2;
        }
        // The loops start at 1, skipping the root's own Transform, which GetComponentsInChildren
        // returns first. Every block joins the candidate list, but blocks near the origin are
        // hidden at once; for radius 10, that is anything under 5 units away.
        for (int i = 1; i < cellsG.Length; ++i)
        {
            cellsListA.Add(cellsG[i].gameObject);
            if (cellsG[i].gameObject.transform.position.magnitude < radius / 2)
            {
                cellsG[i].gameObject.SetActive(false);
            }
        }
        for (int i = 1; i < wallsG.Length; ++i)
        {
            wallsListA.Add(wallsG[i].gameObject);
            if (wallsG[i].gameObject.transform.position.magnitude < radius / 2)
            {
                wallsG[i].gameObject.SetActive(false);
            }
        }
        // Outside crane mode, RandomK random candidates are moved from the A list to the D list
        // and hidden. Range(1, Count) excludes its upper bound and index 0, so the first candidate
        // is never taken; with two candidates left, only index 1 can be drawn.
        if (!craneState)
        {
            for (int i = 0; i < RandomK; ++i)
            {
                int Rnd = UnityEngine.Random.Range(1, cellsListA.Count);
                cellsListD.Add(cellsListA[Rnd].gameObject);
                cellsListA.Remove(cellsListA[Rnd].gameObject);
                cellsListD[i].SetActive(false);
            }
            for (int i = 0; i < RandomK; ++i)
            {
                int Rnd = UnityEngine.Random.Range(1, wallsListA.Count);
                wallsListD.Add(wallsListA[Rnd].gameObject);
                wallsListA.Remove(wallsListA[Rnd].gameObject);
                wallsListD[i].SetActive(false);
            }
        }
        else
        {
            // Crane mode keeps drawing until RandomK blocks lying beyond radius / 2 are found.
            // Every draw removes the candidate from the A list, whether it qualifies or not. The
            // Count > 0 check applies only to this first loop.
            if (cellsListA.Count > 0)
            while (currentK < RandomK)
            {
                int Rnd = UnityEngine.Random.Range(1, cellsListA.Count );
                if (cellsListA[Rnd].gameObject.transform.position.magnitude > radius / 2)
                {
                    cellsListD.Add(cellsListA[Rnd].gameObject);
                    cellsListD[currentK].SetActive(false);
                    currentK++;
                }
                cellsListA.Remove(cellsListA[Rnd].gameObject);
            }

            // currentK is reset so the wall loop counts from zero and fills wallsListD from its
            // start.
            currentK = 0;

            while (currentK < RandomK)
            {
                int Rnd = UnityEngine.Random.Range(1, wallsListA.Count);
                if (wallsListA[Rnd].gameObject.transform.position.magnitude > radius / 2)
                {
                    wallsListD.Add(wallsListA[Rnd].gameObject);
                    wallsListD[currentK].SetActive(false);
                    currentK++;
                }
                wallsListA.Remove(wallsListA[Rnd]);
            }

        }
    }

    /// <summary>
    /// Starts carrying the next queued wall, wallsListD[0], so that list must not be empty. It
    /// shows the rope cylinders and the hook top and activates the wall carrier, transportsObj[0],
    /// while hiding the cell carrier. It frees the carrier from the hook and makes it physical,
    /// then gives the carrier and creatorObj the wall's mesh and material.
    /// </summary>
    public void GetNewBlockWall()
    {
        foreach (GameObject obj in GR.cilindre)
        {
            obj.SetActive(true); 
        }

        TopHookPos.SetActive(true);
        transportsObj[1].SetActive(false);
        transportsObj[0].SetActive(true);
        transportObj = transportsObj[0].GetComponent<TransportObj>();
        transportObj.GetComponent<Rigidbody>().isKinematic = false;
        transportObj.transform.parent = null;
        creatorObj.mesh.mesh = wallsListD[0].GetComponent<MeshFilter>().mesh;
        creatorObj.meshrend.material = wallsListD[0].GetComponent<MeshRenderer>().material;
        transportObj.mesh.mesh = wallsListD[0].GetComponent<MeshFilter>().mesh;
        transportObj.meshrend.material = wallsListD[0].GetComponent<MeshRenderer>().material;
        transportObj.ResetCollider();
        // The slot is shown again as a see-through target with its collider off. Its material is
        // swapped for AlphaMat only after it has been copied to the carriers; otherwise they would
        // get the see-through look.
        wallsListD[0].SetActive(true);
        wallsListD[0].GetComponent<BoxCollider>().enabled = false;
        wallsListD[0].GetComponent<MeshRenderer>().material = AlphaMat;
        // Clears the rope's InPlus and InMinus flags; GetNewBlockCell leaves them as they are.
        GameObject.FindObjectOfType<RopeConstruct>().InPlus = false;
        GameObject.FindObjectOfType<RopeConstruct>().InMinus = false;
    }

    /// <summary>
    /// Same as GetNewBlockWall, but for cellsListD[0] and the cell carrier, transportsObj[1].
    /// </summary>
    public void GetNewBlockCell()
    {
        foreach (GameObject obj in GR.cilindre)
        {
            obj.SetActive(true);
        }

        TopHookPos.SetActive(true);
        transportsObj[0].SetActive(false);
        transportsObj[1].SetActive(true);
        transportObj = transportsObj[1].GetComponent<TransportObj>();
        transportObj.GetComponent<Rigidbody>().isKinematic = false;
        transportObj.transform.parent = null;
        creatorObj.mesh.mesh = cellsListD[0].GetComponent<MeshFilter>().mesh;
        creatorObj.meshrend.material = cellsListD[0].GetComponent<MeshRenderer>().material;
        transportObj.mesh.mesh = cellsListD[0].GetComponent<MeshFilter>().mesh;
        transportObj.meshrend.material = cellsListD[0].GetComponent<MeshRenderer>().material;
        transportObj.ResetCollider();
        cellsListD[0].SetActive(true);
        cellsListD[0].GetComponent<BoxCollider>().enabled = false;
        cellsListD[0].GetComponent<MeshRenderer>().material = AlphaMat;
    }


    /// <summary>
    /// Shows the current stage and parks the hook. Start calls it before GetMassive, which needs
    /// the CurrentLvl set here.
    /// </summary>
    public void LoadLvl()
    {
        CurrentLvl = GameManager.Instance.constructionLevel;
        Debug.Log("CurrentLvl  " + CurrentLvl);
        if (GameManager.Instance.CurrentBridge == 5 && CurrentLvl > 1)
        {
            GameManager.Instance.Tutor1.SetActive(false);
        }
        for (int i = 0; i < MissionObjWall.Length; ++i) // всякой фигни
        {
            MissionObjWall[i].gameObject.SetActive(false);
        }
        if (!GameManager.Instance.isNextMissions)
        {
            MissionObjWall[CurrentLvl].gameObject.SetActive(true);
                // Enables lvlObject in pairs for every stage up to this one. For CurrentLvl 2 the
                // bound is 5, so i runs 0, 2, 4 and objects 0 through 5 turn on. lvlObject needs
                // at least 2 × (CurrentLvl + 1) entries.
                for (int i = 0; i < (CurrentLvl + 1) * 2 - 1; i += 2)
                {
                    lvlObject[i].SetActive(true);
                    lvlObject[i + 1].SetActive(true);
                }
        }
        // Stages above 15 use the free hook instead of the tower crane and set craneState, which
        // changes how Randomize picks blocks.
        if (CurrentLvl > 15)
        {
            hook.SetActive(true);
            towerCrane.SetActive(false);
            TcScreen.SetActive(false);
            cSreen.SetActive(true);
            craneState = true;
            hook.GetComponent<Rigidbody>().isKinematic = false;
        }
        else
        {
            hook.SetActive(false);
            TcScreen.SetActive(true);
            cSreen.SetActive(false);
            hook.GetComponent<Rigidbody>().isKinematic = false;
        }
        // Both carriers hang from TopHookPos, which is itself detached from any parent, and the
        // current carrier is made kinematic so it rides with the hook. transportObj must already
        // be assigned, because on the first call GetNewBlockWall has not run yet.
        transportsObj[0].transform.parent = TopHookPos.transform;
        transportsObj[1].transform.parent = TopHookPos.transform;
        TopHookPos.transform.parent = null;
        transportObj.transform.parent = TopHookPos.transform;
        transportObj.GetComponent<Rigidbody>().isKinematic = true;

        if (!GameManager.Instance.isNextMissions)
        {
            // The hook waits hidden at the stage's start position. The stage number shown is
            // CurrentLvl + 1, so constructionLevel 0 reads as stage 1.
            TopHookPos.transform.position = StartPos[CurrentLvl].position;
            TopHookPos.SetActive(false);
            StartText.text = "You've got the investment package: " + GameManager.Instance.playerInfo.Score + ". You should build " + (CurrentLvl + 1) + " stage of the greatest skyscraper in history";
        }
    }

    /// <summary>
    /// Called on each Play frame while Pass is false. In next-missions mode it only shows the full
    /// bridge. Otherwise it compares the carrier with the slot at the head of the current queue and
    /// accepts the drop through FinishMission.
    /// </summary>
    public void MissionCheck()
    {
        if (!GameManager.Instance.isNextMissions)
        {
            if (wallorcell == true)
            {
                // A drop passes only if all five tests hold: total distance under
                // HardnessDistance, x under wDistance, z under lDistance, y under hDistance, and the
                // shorter turn between z Euler angles under yRot. On easy that means within 7 units
                // overall, 5 per axis and 40°.
                if ((transportObj.transform.position - wallsListD[0].transform.position).magnitude < HardnessDistance)

                    if (Mathf.Abs(transportObj.transform.position.x - wallsListD[0].transform.position.x) < wDistance)

                        if (Mathf.Abs(transportObj.transform.position.z - wallsListD[0].transform.position.z) < lDistance)

                            if (Mathf.Abs(transportObj.transform.position.y - wallsListD[0].transform.position.y) < hDistance)

                                if (Mathf.Abs(Mathf.DeltaAngle(transportObj.transform.eulerAngles.z, wallsListD[0].transform.eulerAngles.z)) < yRot)
                                {
                                    Pass = true;
                                    FinishMission();
                                }
            }
            else
            {
                // The cell branch runs the same five tests against cellsListD[0].
                if ((transportObj.transform.position - cellsListD[0].transform.position).magnitude < HardnessDistance)

                    if (Mathf.Abs(transportObj.transform.position.x - cellsListD[0].transform.position.x) < wDistance)

                        if (Mathf.Abs(transportObj.transform.position.z - cellsListD[0].transform.position.z) < lDistance)

                            if (Mathf.Abs(transportObj.transform.position.y - cellsListD[0].transform.position.y) < hDistance)

                                if (Mathf.Abs(Mathf.DeltaAngle(transportObj.transform.eulerAngles.z, cellsListD[0].transform.eulerAngles.z)) < yRot)
                                {
                                    Pass = true;
                                    FinishMission();
                                }
            }
        }
        else
        {
  
                    GameManager.Instance.fullBridge.SetActive(true);
        }

    }


    /// <summary>
    /// Skips the current stage: on bridge 5 it advances as if the stage were finished, and on other
    /// bridges it wins outright.
    /// </summary>
    public void WinCheat()
    {
        if(GameManager.Instance.CurrentBridge == 5)
        {
            ChangeBuild();
        }
        else
        {
            GameManager.Instance.Win();
        }
    }


    public void FinishMission() // финальное позиционирование блоков, которые уже отыграли тутор и лежат на стройке
    {
        if (wallorcell == true)
        {
            wallsListD[0].GetComponent<BoxCollider>().enabled = false;
            wallsListD[0].GetComponent<MeshRenderer>().material = transportObj.meshrend.material;
            // The slot's pose is saved in pos, rot and scale, then the block jumps to where the
            // carrier was dropped. FinishRotate later eases it back, so it appears to slide into
            // place.
            pos = wallsListD[0].transform.position;
            rot = wallsListD[0].transform.rotation;
            scale = wallsListD[0].transform.localScale;
            wallsListD[0].transform.position = transportObj.transform.position;
            wallsListD[0].transform.rotation = transportObj.transform.rotation;
            wallsListD[0].transform.localScale = transportObj.transform.localScale;
        }
        else
        {
            cellsListD[0].GetComponent<BoxCollider>().enabled = false;
            cellsListD[0].GetComponent<MeshRenderer>().material = transportObj.meshrend.material;
            pos = cellsListD[0].transform.position;
            rot = cellsListD[0].transform.rotation;
            scale = cellsListD[0].transform.localScale;
            cellsListD[0].transform.position = transportObj.transform.position;
            cellsListD[0].transform.rotation = transportObj.transform.rotation;
            cellsListD[0].transform.localScale = transportObj.transform.localScale;
        }
        Debug.Log("3");
        // The carrier becomes a trigger, is parented back under the hook and made kinematic, and
        // the hook returns, hidden, to the stage's start pose. Setting finish to true lets Update
        // start calling FinishRotate.
        transportObj.GetComponent<BoxCollider>().isTrigger = true;
        TopHookPos.transform.parent = null;
        transportObj.transform.parent = TopHookPos.transform;
        transportObj.GetComponent<Rigidbody>().isKinematic = true;
        TopHookPos.transform.position = StartPos[CurrentLvl].position;
        TopHookPos.transform.rotation = StartPos[CurrentLvl].rotation;
        TopHookPos.SetActive(false);
        GR.Grab = true;
        finish = true;
    }

    /// <summary>
    /// Advances and saves constructionLevel and wins at once, without ChangeBuild's per-bridge
    /// stage limits. FinishRotate uses it only for bridge 4.
    /// </summary>
    public void newChange()
    {
        GameManager.Instance.constructionLevel++;
        PlayerPrefs.SetInt("constructionLevel", GameManager.Instance.constructionLevel);
        GameManager.Instance.Win();
    }

    public void ChangeBuild() // механика перехода на следующий уровень стройки
    {
        PlayerPrefs.SetInt("first", 1); // запись в записчку, что туториал уже был пройден
        GameManager.Instance.constructionLevel++; // берем, записываем, параметрица
        PlayerPrefs.SetInt("constructionLevel", GameManager.Instance.constructionLevel);
        // The checks use the value after the increment: finishing stage index 6 on bridge 5 gives
        // 7 and a win.
        if ((GameManager.Instance.CurrentBridge == 5) && GameManager.Instance.constructionLevel == 7) // в мост номер 5 - 6 этапов, не больше
        {
            GameManager.Instance.Win();
        }
        else
        if ((GameManager.Instance.CurrentBridge == 7) && GameManager.Instance.constructionLevel == 8) // на 7-м мосту - 7 этапов, не больше 
        {
            GameManager.Instance.Win();
        }
        else
        if ((GameManager.Instance.CurrentBridge == 9) && GameManager.Instance.constructionLevel == 9) // на 9-м мосту - 8 этапов, не больше 
        {
            GameManager.Instance.Win();
        }
        else
        {
            // Below each bridge's limit, the next-stage window opens and GameManager.RestartLevel
            // is called, with the advanced counter already saved.
            GameManager.Instance.nextStageWindow.SetActive(true);
            GameManager.Instance.RestartLevel();
        }
    }

    public void FinishRotate() // фииинальный фиксик скейлов, углов и прочей растяженности. без него модель слишком деформирована
    {
        if (wallorcell == true)
        {
            // Lerp with t = Time.deltaTime closes a fraction of the remaining gap each frame,
            // about 1.7% at 60 fps, so the block slows as it nears the slot.
            wallsListD[0].transform.position = Vector3.Lerp(wallsListD[0].transform.position, pos, Time.deltaTime);
            wallsListD[0].transform.rotation = Quaternion.Lerp(wallsListD[0].transform.rotation, rot, Time.deltaTime);
            wallsListD[0].transform.localScale = Vector3.Lerp(wallsListD[0].transform.localScale, scale, Time.deltaTime);
            // The block counts as seated once position and scale are each within 0.05 of the
            // slot, and its rotation within 0.05°.
            if ((wallsListD[0].transform.position - pos).magnitude < 0.05f)
                if (Quaternion.Angle(wallsListD[0].transform.rotation, rot) < 0.05f)
                    if ((wallsListD[0].transform.localScale - scale).magnitude < 0.05f)
                    {
                        // Once the block is seated, the flags clear so Update goes back to
                        // MissionCheck, the block leaves the queue, and the next wall is fetched.
                        // With no walls left, the mode switches to cells, this stage's cell set is
                        // shown and the first cell is fetched. If cellsG is null or empty, the
                        // stage ends through ChangeBuild on any bridge.
                        finish = false;
                        Pass = false;
                        wallsListD.Remove(wallsListD[0]);
                        if (wallsListD.Count > 0)
                        {
                            GetNewBlockWall();
                        }
                        else
                        {
                            wallorcell = false;
                            MissionObjCell[CurrentLvl].gameObject.SetActive(true);
                            if ((cellsG != null)&&(cellsG.Length > 0))
                            {
                                GetNewBlockCell();
                            }
                            else
                            {
                                if (GameManager.Instance.CurrentBridge == 5)
                                {
                                    ChangeBuild();
                                }
                                else
                                {
                                    ChangeBuild();
                                }
                            }
                        }
                            
                    }
            
        }
        else
        {
            
            // Cells ease and seat the same way as walls.
            cellsListD[0].transform.position = Vector3.Lerp(cellsListD[0].transform.position, pos, Time.deltaTime);
            cellsListD[0].transform.rotation = Quaternion.Lerp(cellsListD[0].transform.rotation, rot, Time.deltaTime);
            cellsListD[0].transform.localScale = Vector3.Lerp(cellsListD[0].transform.localScale, scale, Time.deltaTime);
            if ((cellsListD[0].transform.position - pos).magnitude < 0.05f)
                if (Quaternion.Angle(cellsListD[0].transform.rotation, rot) < 0.05f)
                    if ((cellsListD[0].transform.localScale - scale).magnitude < 0.05f)
                    {
                        finish = false;
                        Pass = false;
                        cellsListD.Remove(cellsListD[0]);
                        if (cellsListD.Count >0)
                        {
                            GetNewBlockCell();
                        }
                        else
                        {
                            // After the last cell the mode switches back to walls. Bridge 4 ends
                            // through newChange, and every other bridge through ChangeBuild.
                            wallorcell = true;
                            if (GameManager.Instance.CurrentBridge == 4)
                            {
                                newChange();
                            }
                            else
                            {
                                ChangeBuild();
                            }
                        }
                    }
        }
    }
    /// <summary>
    /// Moves the main camera to this stage's viewpoint, then plays the finishing sequence; a camera
    /// tagged as main must exist.
    /// </summary>
    public void SetGlass()
    {

        CameraLook = Camera.main.gameObject;
        CameraLook.transform.position = CameraPos[CurrentLvl].transform.position;
        CameraLook.transform.rotation = CameraPos[CurrentLvl].transform.rotation;

        StartCoroutine(GlassWin());
    }

    /// <summary>
    /// Hides the button, then shows the ceiling after 1 s, the glass 2 s later, and wins 2 s after
    /// that, 5 s in all. WaitForSeconds follows Time.timeScale.
    /// </summary>
    IEnumerator GlassWin()
    {
        GlassButton.SetActive(false);
        yield return new WaitForSeconds(1);
        Ceilings[CurrentLvl].SetActive(true);
        yield return new WaitForSeconds(2);
        Glass[CurrentLvl].SetActive(true);
        yield return new WaitForSeconds(2);
        GameManager.Instance.Win();
    }

    /// <summary>
    /// Shows, as a see-through target, every queued wall whose mesh is the same object as
    /// creatorObj's mesh.
    /// </summary>
    public void SetActiveObjWall()
    {
        for (int i = 0; i< wallsListD.Count;++i)
        {
            if (wallsListD[i].GetComponent<MeshFilter>().mesh == creatorObj.mesh.mesh)
            {
                wallsListD[i].SetActive(true);
                wallsListD[i].GetComponent<MeshRenderer>().material = AlphaMat;
            }
        }
    }

    // Use this for initialization
    void Start () {
       
        // Difficulty 0 means easy; any other value uses the hard tolerances.
        if (GameManager.Instance.playerInfo.diff == 0)
        {
            loadEasy();
        }
        else
        {
            loadHard();
        }
        // Bridges 4 and 8 override either setting with much looser tolerances: 20 units overall,
        // 30 per axis and 70°.
        if (GameManager.Instance.CurrentBridge == 4||GameManager.Instance.CurrentBridge == 8)
        {
            hDistance = 30f;
            HardnessDistance = 20f;
            lDistance = 30f;
            wDistance = 30f;
            yRot = 70f;
        }
        
        GameManager.Instance.nextStageWindow.SetActive(false);
        LoadLvl();//если не настройка другой миссии, то необходимо загрузить новый уровень
        if (!GameManager.Instance.isNextMissions)
        {
            // Block setup runs only for a building stage. The order matters: Randomize needs the
            // arrays from GetMassive, and GetNewBlockWall needs the queue that Randomize fills.
            GetMassive();
            Randomize();
            GetNewBlockWall();
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Nothing is checked or eased outside the Play state.
        if(GameManager.Instance.gameState == GameManager.GameState.Play)
        {
            if (Pass) // как только фиксит позиционирование, сразу идет поиск новых элементов и назначение их как заготовок
            {
                // With Pass set but finish still false, the frame does nothing.
                if (finish)
                {
                    FinishRotate();
                }
            }
            else
            {
                 MissionCheck();// проверка, совпал ли блок с таргетом
            }
        }
        
	}

}
