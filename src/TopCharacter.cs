/*
 * Controls a 3D character shown in the top area and plays its animation states by elapsed real
 * time. Load must run before Init, because Init reads the object that Load creates. Init then
 * poses the object, reads the clip lengths from its Animator and enters IDLE. Each Update compares
 * the time since the last state change with that state's clip length. When the clip has ended,
 * IDLE may switch at random to another idle, and any other state returns to IDLE.
 */
using IxroLia;
using UnityEngine;

namespace IxroLia
{
public class TopCharacter
{
    /// <summary>
    /// These values index Anims and AnimLens, in the same order as the hashes below. Count must
    /// equal the number of entries.
    /// </summary>
    public const int IDLE = 0;
    public const int IDLE1 = 1;
    public const int IDLE2 = 2;
    public const int UseSpceial = 3;
    public const int MakeSpceial = 4;
    public const int FiveLeft = 5;
    public const int Win = 6;
    public const int Count = 7;

    GameObject characterObj;
    Animator animator; 

    /// <summary>
    /// -1 means no state yet. Calling Update before Init would index the arrays with -1 and throw.
    /// </summary>
    int curState = -1;
    int[] Anims = new int[]
    {
        Animator.StringToHash("idle01"),
        Animator.StringToHash("idle03"),
        Animator.StringToHash("idle04"),
        Animator.StringToHash("special01"),
        Animator.StringToHash("special02"),
        Animator.StringToHash("special03"),
        Animator.StringToHash("win")
    };
    /// <summary>
    /// A state whose clip name is not found keeps length 0, so Update ends it on the next frame.
    /// </summary>
    float[] AnimLens = new float[Count];
    float startTime = 0f;

    public TopCharacter()
    {
    }

    public void Init(Transform parent)
    {
        Transform tran = characterObj.transform;
        tran.SetParent(parent);
        tran.Init();
        tran.localEulerAngles = new Vector3(5, 145, 0);
        tran.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        tran.localPosition = new Vector3(0.05f, -0.012f, 0);
        initAnim();
        InitState();
    }
    public void Load()
    {
        SceneCharacter ch = SceneData.Instance.character;
        if (ch == SceneCharacter.Random)
        {
            int i = UnityEngine.Random.Range(0, 10);
            ch = SceneCharacter.Duck;
        }
        GameObject oriObj = (GameObject)AssetBundleManager.GetInstance().LoadAsset("dog_base.prefab", null, false);
        characterObj = GameObject.Instantiate(oriObj);

        GameObject Shadow = AssetBundleManager.GetInstance().LoadAsset("shadow_01.prefab", null, false) as GameObject;
        var shadow = GameObject.Instantiate(Shadow);
        // The shadow is parented to the character at 0.02 scale so that it moves with it.
        shadow.transform.SetParent(characterObj.transform);
        shadow.transform.localScale = Vector3.one * 0.02f;
        shadow.transform.localPosition = Vector3.zero;
    }

    public GameObject GetObj()
    {
        return characterObj;
    }
    private void InitState()
    {
        SetState(IDLE);
    }

    private void initAnim()
    {
        animator = characterObj.GetComponentInChildren<Animator>();
        var clips = animator.runtimeAnimatorController.animationClips;
        int len = clips.Length;
        for (int i = 0; i < Count; i++)
        {
            int hash = Anims[i];
            for (int j = 0; j < len; j++)
            {
                var clip = clips[j];
                // Clips are matched by hashing their names with the same function used for Anims.
                if (Animator.StringToHash(clip.name) == hash)
                {
                    AnimLens[i] = clip.length;
                    break;
                }
            }
        }
    }

    public void SetState(int state)
    {
        // Asking for the current state does nothing, so the timer does not restart. TryRandomIDle
        // therefore resets startTime itself to repeat IDLE.
        if (curState == state)
        {
            return;
        }
        curState = state;
        int nameHash = Anims[state];
        // Cross-fades over 0.1s, and the clip length is measured from this moment in unscaled
        // time.
        animator.CrossFade(nameHash, 0.1f);
        startTime = Time.realtimeSinceStartup;
    }

    public void Update()
    {
        float time = Time.realtimeSinceStartup-startTime;
        if(time>=AnimLens[curState])
        {
            OnAnimOver();
        }
    }
    private void OnAnimOver()
    {
        if(curState==IDLE)
        {
            TryRandomIDle();
        }
        else
        {
            SetState(IDLE);
        }
    }

    private void TryRandomIDle()
    {
        // r falls in 0 to 100: 20 or below plays IDLE1, 20 to 40 plays IDLE2, and otherwise IDLE
        // plays another full cycle.
        float r = Random.Range(0f, 100);
        if (r <= 20)
        {
            SetState(IDLE1);
        }
        else if (r <= 40)
        {
            SetState(IDLE2);
        }
        else
        {
            startTime = Time.realtimeSinceStartup;
        }
    }
}
}
