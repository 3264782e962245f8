using UnityEngine;
using System.Collections;

public class ResMgr :MonoBehaviour
{
    private static ResMgr _instance;

    /// <summary>
    /// 资源表
    /// </summary>
    private Hashtable _resTable = new Hashtable();



    /// <summary>
    /// 返回资源管理器
    /// </summary>
    public static ResMgr GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameObject("ResourceManager").AddComponent<ResMgr>();
        }
        return _instance;
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
	/// <summary>
	/// 加载一个资源
	/// </summary>
	/// <typeparam name="T">资源类型</typeparam>
	/// <param name="path">资源路径</param>
	/// <returns>返回Resources.Load</returns>
	public T LoadRes<T>(string path,bool cache) where T:Object
	{
		//首先检查资源表是否已经存在
		if (_resTable.ContainsKey(path))
		{
			// A cached path is returned even when this call passes cache false, as long as an
			// earlier call cached it.
			return _resTable[path] as T;
		}
		
        T res = Resources.Load<T>(path);
		
		// A missing resource is only logged; null is still returned, and with cache on it is
		// stored, so later calls get null without loading again.
		if (res == null)
		{
			Debug.LogError("资源不存在");
		}

        if (cache)
        {
            _resTable.Add(path, res);
        }
		
		return res;
	}
    /// <summary>
    /// 创建实例
    /// </summary>
    /// <param name="path">路径</param>
    public GameObject CreateGameObject(string path, bool cache)
    {
        GameObject prefab = LoadRes<GameObject>(path, cache);

        GameObject go = prefab == null ? null : GameObject.Instantiate(prefab) as GameObject;

        if (go == null)
        {
            Debug.LogError(path + ":初始化失败");
            return null;
        }

        // Instances come back active even if the prefab was saved inactive.
        go.SetActive(true);

        return go;
    }
}
