using UnityEngine;

public class ConstantsDebugger : MonoBehaviour
{
	public static bool Enabled { get { return false; } }
	private static ConstantsDebugger instance;
	public static ConstantsDebugger Instance { get { return GetInstance(); } }

	private static ConstantsDebugger GetInstance()
	{
		if (instance != null)
		{
			return instance;
		}

		return CreateInstance();
	}

	private static ConstantsDebugger CreateInstance()
	{
		if (instance != null)
		{
			Debug.LogError("[ConstantsDebugger](CreateInstance) Can't create an instance, there's already one!");
			return null;
		}

		GameObject constantsDebuggerObject = new GameObject("ConstantsDebugger (dynamic instance)");
		ConstantsDebugger inst = constantsDebuggerObject.AddComponent<ConstantsDebugger>();
		return instance;
	}

	private static void SetInstance(ConstantsDebugger inst)
	{
		if (instance != null)
		{
			Debug.LogError("[ConstantsDebugger](CreateInstance) Can't set instance, there's already one!");
			GameObject.DestroyImmediate(inst);
			return;
		}

		instance = inst;
	}

	/**** Editor Stuff and Serialized Properties ****/
	[SerializeField]
	private bool alwaysShowTutorial = false;
	[SerializeField]
	private bool infiniteGas = false;

	// Use this for initialization
	void Awake()
	{
		SetInstance(this);
	}

	public bool AlwaysShowTutorial
	{
		get { return GetPlatformVal(alwaysShowTutorial); }
		set { alwaysShowTutorial = value; }
	}

	public bool InfiniteGas
	{
		get { return GetPlatformVal(infiniteGas); }
		set { infiniteGas = value; }
	}

	private bool GetPlatformVal(bool val)
	{
#if UNITY_EDITOR
		return val;
#else
		return Enabled && val;
#endif
	}
}
