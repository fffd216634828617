/*
 * Loads assets from Unity Resources, caches them in dictionaries, and hands out pooled instances
 * through the PathologicalGames pool named "SpawnPool". Drop tiles are built as GameObject
 * templates or loaded as sprites from a tile folder chosen by resIndex. Both of those caches are
 * emptied on the next request after resIndex changes. Effects are loaded lazily or preloaded into
 * one name-keyed cache, spawned from the pool, and returned through DespawnEle or Despawn. The
 * static members cache UI prefabs, hero sprites and textures, and fonts, and several of these
 * caches keep a null result for an asset that failed to load.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine.UI;
using JetBrains.Annotations;

public class ResourceManager
{
    /// <summary>
    /// 界面预制体的名字 (Prefabs/Prefabs_ForUi/)
    /// </summary>
    public enum ResourceUisString
    {
        ChoseTheRole_UIManagerGameObject,
    }

    private static ResourceManager instance;
    /// <summary>
    /// Chooses the drop tile folder in GetDropElePath. GetDorpGobj and GetDorpSprit each compare it
    /// with their own last-seen copy and empty their cache when it has changed.
    /// </summary>
    public int resIndex = 0;
    private int oldResIndex=0;
    private int oldSpriteResIndex=0;

    public static ResourceManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResourceManager();
            }
            return instance;
        }
    }


   static PathologicalGames.SpawnPool _myPools;

    /// <summary>
    /// Forwards to the static MyPools, so every instance spawns into the same pool.
    /// </summary>
    public PathologicalGames.SpawnPool pool { get { return MyPools; } }
    /// <summary>
    /// 加载资源
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path"></param>
    /// <returns></returns>
    public T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    Dictionary<string, Sprite> dropRes = new Dictionary<string, Sprite>();

	Dictionary<string,GameObject> dorpEleGobjDic=new Dictionary<string, GameObject>();

	/// <summary>
	/// The first request for a name builds a hidden template: an empty root with a disabled
	/// 0.9-unit BoxCollider, and a plane child with its MeshCollider and Animator disabled, parked
	/// inactive 100 units up under the pool. With isInit the template itself is returned unspawned.
	/// Otherwise a pooled copy is spawned, flattened to 0.8 x 0.8 x 0.01, given an enabled collider
	/// and activated.
	/// </summary>
	public GameObject GetDorpGobj(string resName,bool isInit=false)
	{
		 if(oldResIndex!=resIndex)
			{
				dorpEleGobjDic.Clear();
				oldResIndex=resIndex;
			}
			// The == null test also catches a cached template that Unity has destroyed, and Remove
			// clears that stale entry so the Add below cannot meet an existing key.
			if( !dorpEleGobjDic.ContainsKey(resName)||dorpEleGobjDic[resName]==null)
			{
					dorpEleGobjDic.Remove(resName);
			GameObject res = new GameObject(resName);
			GameObject go = GameObject.CreatePrimitive(PrimitiveType.Plane);
			MeshCollider col=go.GetComponent<MeshCollider>();
			col.enabled=false;
			Material pm=Resources.Load<Material>("Prefabs/Grid/Gril1");
			Renderer ren=go.GetComponent<Renderer>();
			ren.material = pm;
			ren.receiveShadows = false;
			ren. useLightProbes=false;
			ren.reflectionProbeUsage =UnityEngine.Rendering.ReflectionProbeUsage.Off;
			// Looks in the resIndex folder first and falls back to PuzzleTile/. For example, with
			// resIndex 0 and name "a" it tries PuzzleTile2/a and then PuzzleTile/a; if neither
			// exists, mainTexture is set to null.
			Texture tex=	Resources.Load<Texture>(GetDropElePath()+resName);
			if(tex==null)
			{
				tex=	Resources.Load<Texture>("PuzzleTile/"+resName);
			}
			ren.material.mainTexture =tex;
			
			Animator ime=go.AddComponent<Animator>();
			ime.enabled=false;
			ime.runtimeAnimatorController=Resources.Load<RuntimeAnimatorController>("diaoluo_animator");
			
			go.transform.SetParent(res.transform);
			go.transform.localPosition = Vector3.zero;
			
			BoxCollider bc=res.AddComponent<BoxCollider>();
			bc.enabled=false;
			bc.size = Vector3.one * 0.9f;
			res.transform.position = Vector3.up * 100;
			res.SetActive(false);
			dorpEleGobjDic.Add(resName, res);
			res.transform.SetParent(pool.transform);
			}
		if(isInit)
		{
			return dorpEleGobjDic[resName];
		}
			GameObject t= pool.Spawn(dorpEleGobjDic[resName]).gameObject;
			t.transform.localScale=new Vector3(0.8f,0.8f,0.01f);
			t.GetComponent<BoxCollider>().enabled=true;
			t.SetActive(true);
			return  t;
	}

	public Sprite GetDorpSprit(string resName)
	{
		 // Keeps its own tracker, so the sprite cache is cleared even when GetDorpGobj has not run
		 // since resIndex changed.
		 if(oldSpriteResIndex!=resIndex)
			{
				dropRes.Clear();
				oldSpriteResIndex=resIndex;
			}
		// Only the key is checked, so a name whose sprite failed both lookups is cached as null
		// and returned as null until resIndex changes.
		if (!dropRes.ContainsKey(resName))
		{
			Sprite res = null;
			string path = GetDropElePath();
			res = Resources.Load<Sprite>(path + resName);
		if(res==null)
			{
				res=	Resources.Load<Sprite>("PuzzleTile/"+resName);
			}
			dropRes.Add(resName, res);
		}
		
		return dropRes[resName];
	}
	
	/// <summary>
	/// resIndex 1 selects PuzzleTile/, and every other value, including 0, selects PuzzleTile2/.
	/// </summary>
	string GetDropElePath()
	{
		string elementPath="PuzzleTile2/";
		if(resIndex==1)
			 elementPath="PuzzleTile/";
			
		return elementPath;
	}

	/// <summary>
	/// Preloads every sprite in PuzzleTile2, keyed by asset name. Because it uses Add, it must run
	/// before GetDorpSprit caches any of those names. It does not update oldSpriteResIndex, so if
	/// resIndex differs from that tracker, the next GetDorpSprit call discards these entries.
	/// </summary>
	public void LoadAllEleSprite()
	{
		Sprite[] sp=Resources.LoadAll<Sprite>("PuzzleTile2");
		for(int i=0;i<sp.Length;i++)
		{
			dropRes.Add (sp[i].name,sp[i]);
		}
	}

	/// <summary>
	/// Each call makes a fresh copy with Instantiate rather than spawning from the pool, and only
	/// parents it under the pool's transform.
	/// </summary>
	public GameObject GetSmallBg(string resName)
	{	
		GameObject res = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Grid/"+resName));
		res.transform.SetParent (pool.transform);
		return res;
	}	

	Dictionary<string, Transform> effs = new Dictionary<string, Transform>();
	/// <summary>
	/// 得到效果
	/// </summary>
	/// <returns>The effect.</returns>
	/// <param name="effName">Eff name.</param>
	public Transform GetEffect(string effName)
	{
		if(!effs.ContainsKey(effName))
		{
				if(LoadEffect(effName)==null)
			{
				return null;
			}
		}
		
		return pool.Spawn(effs[effName],effs[effName].transform.position,effs[effName].transform.transform.rotation);
	}

	/// <summary>
	/// load特效
	/// </summary>
	/// <param name="effName">Eff name.</param>
	public Transform LoadEffect(string effName)
	{
		if( !effs.ContainsKey(effName))
		{
			Transform res = Resources.Load<Transform>("Prefabs/Effect/" + effName);
			if(res==null)
			{
				res = Resources.Load<Transform>("Prefabs/EFF/" + effName);
			}
			if(res==null)
			{
				return null;
			}
			effs.Add(effName, res);
		}
		return effs[effName];
	}

	/// <summary>
	/// Preloads both folders in the same priority as LoadEffect: Effect entries go in first, and
	/// the ContainsKey checks keep them when EFF has the same name. Names already cached are left
	/// alone.
	/// </summary>
	public void  InitAllEffect()
	{
		Transform[] ts=Resources.LoadAll<Transform>("Prefabs/Effect/" );
		for(int i=0;i<ts.Length;i++)
		{
			if(!effs.ContainsKey(ts[i].name))
				effs.Add(ts[i].name,ts[i]);
		}
		
		Transform[] ts2=Resources.LoadAll<Transform>("Prefabs/EFF/" );
		for(int i=0;i<ts2.Length;i++)
		{
			if(!effs.ContainsKey(ts2[i].name))
				effs.Add(ts2[i].name,ts2[i]);
		}
		
	}
	/// <summary>
	/// 传入父物体，只修改本地坐标的特效生产方法
	/// </summary>
	/// <returns>The effect.</returns>
	/// <param name="effName">Eff name.</param>
	public Transform GetEffect(string effName, Transform parent, Vector3 pos)
	{
		Transform result = GetEffect(effName);
		if (result == null)
		{
			return null;//找不到返回空
		}
		if (parent != null)
		{
			result.SetParent(parent);// 设置父物体
			result.localPosition = pos; // 设置位置
		}
		else
		{
			result.position = pos; // 设置位置
		}
		return result;
	}

	/// <summary>
	/// Expects tran to have at least one child. The first child is kept with its rotation reset,
	/// every later child is destroyed, any SelfInfo is cleared, and then tran goes back to the
	/// pool.
	/// </summary>
	public void DespawnEle(Transform tran)
	{
		// Copies the children into a list first, so the loop works on a fixed set while the
		// Destroy calls are issued.
		List<Transform> childTransforms = GetChildTransforms(tran);
		childTransforms[0].localEulerAngles=Vector3.zero;
		for(int i = 1; i < childTransforms.Count; i ++)
		{
			GameObject.Destroy(childTransforms[i].gameObject);
		}
		SelfInfo selfInfo=tran.GetComponent<SelfInfo>();
		if(selfInfo!=null)
		{
			selfInfo.ClearInfo();
		}
		Despawn(tran);
	}
	
	public void Despawn(Transform tran)
	{
			pool.Despawn(tran);
	}

	public static List<Transform> GetChildTransforms(Transform tran)
	{
		List<Transform> result = new List<Transform>();
		for(int i = 0, end = tran.childCount; i < end; i ++)
		{
			Transform child = tran.GetChild(i);
			result.Add(child);
		}
		return result;
	}
	
	/// <summary>
	/// Fetched from PoolManager.Pools["SpawnPool"] on first use and kept in a static field, so that
	/// pool must exist by then.
	/// </summary>
	public static PathologicalGames.SpawnPool MyPools
	{
		get
		{
			if (_myPools == null)
			{
				_myPools = PathologicalGames.PoolManager.Pools["SpawnPool"];
			}
			return _myPools;
		}
	}
	
	/// <summary>
	/// Keyed by full Resources path and filled by GetPrefab. A value may be null for a path that
	/// failed to load.
	/// </summary>
	public static Dictionary<string , object> MyPrefabDictionary = new Dictionary<string, object>(); 
	
	/// <summary>
	/// Keyed by bare name rather than path. It holds the prefab's SpriteRenderer, and the sprite is
	/// read from it on each hit.
	/// </summary>
	public static Dictionary<string ,SpriteRenderer> SpritesdDictionary = new Dictionary<string, SpriteRenderer>(); 
	
	public static Dictionary<string ,RawImage> RawImageDictionary = new Dictionary<string, RawImage>(); 
	
	public static Dictionary<string ,Font> FontDictionary = new Dictionary<string, Font>(); 
	
	/// <summary>
	/// 清楚所有加载的
	/// </summary>
	public static void ClearTheLoadList()
	{
		// Empties only the prefab cache; the sprite, texture and font caches keep their entries.
		MyPrefabDictionary.Clear();
	}
	/// <summary>
	/// 制作并生产一个对象
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="name">Name.</param>
	public static Transform CreateAndSetTheUi([CanBeNull]Transform parent,string name)
	{
		string path =  "Prefabs/Prefabs_ForUi/" +name;
		Transform prefab=GetPrefab(path);
		if(parent==null)
		{
			return prefab;
		}
		Transform theUi = ResourceManager.MyPools.Spawn(prefab);
		theUi.SetParent(parent);	
		theUi.localPosition = Vector3.zero;
		theUi.localScale = Vector3.one;
		theUi.SetAsLastSibling();
		RectTransform t= theUi as RectTransform;
		if(t!=null)
		{
			t.sizeDelta=Vector2.zero;
		}
		return theUi;
	}
	/// <summary>
	/// 制作并生产一个对象
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="name">Name.</param>
	public static Transform CreateAndSetTheUi([CanBeNull]Transform parent,string name,int siblingIndex)
	{
		string path =  "Prefabs/Prefabs_ForUi/" +name;
		Transform prefab=GetPrefab(path);
		if(parent==null)
		{
			return prefab;
		}
		Transform theUi = ResourceManager.MyPools.Spawn(prefab);
		theUi.SetParent(parent);	
		theUi.localPosition = Vector3.zero;
		theUi.localScale = Vector3.one;
		theUi.SetSiblingIndex(siblingIndex);
		RectTransform t= theUi as RectTransform;
		if(t!=null)
		{
			t.sizeDelta=Vector2.zero;
		}
		return theUi;
	}
	
	/// <summary>
	/// get prefab
	/// </summary>
	static Transform GetPrefab(string path)
	{
		if(string.IsNullOrEmpty(path))
		{
			Debug.LogWarning(path+"_is   not  exit!!!!!!!!!!!!!!!!!");
			return null;
		}
		object prefab=MyPrefabDictionary.ContainsKey(path)?MyPrefabDictionary[path]:Resources.Load<Transform>(path);

		//save the load
		if(!MyPrefabDictionary.ContainsKey(path))
		{
			MyPrefabDictionary.Add(path, prefab);
		}
		return prefab as Transform;
	}
	/// <summary>
	/// 制作并生产一个对象,并获得相应的组件方法
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="name">Name.</param>
	public  static T CreateAndSetTheUi<T>([CanBeNull]Transform parent,string name) where T : Component
	{
		return CreateAndSetTheUi(parent,name).GetComponent<T>();
	}
	/// <summary>
	/// 制作并生产一个对象,并获得相应的组件方法,并获得相应的组件方法
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="name">Name.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public  static T CreateAndSetTheUi<T>([CanBeNull]Transform parent,string name,int siblingIndex) where T : Component
	{
		return CreateAndSetTheUi(parent,name,siblingIndex).GetComponent<T>();
	}

	/// <summary>
	/// 得到相应的精灵
	/// </summary>
	/// <returns>The sprite.</returns>
	/// <param name="name">Name.</param>
	[CanBeNull]
	public static  Sprite SpriteOfHero([CanBeNull] string name)
	{
		////防止空值传入如果为空 那么返回null
		if (string.IsNullOrEmpty(name))
		{
			Debug.LogWarning("The name _ " + name + " _is   not  exit!!!!!!!!!!!!!!!!!");
			return null;
		}
		//通过名字得到 其对应的路径
		string matPath = "TexturePrefab/" + name;

		#region  加载过sprite
		////如果之前已经load
		if (SpritesdDictionary.ContainsKey(name))
		{
			return SpritesdDictionary[name].sprite;
		}
		#endregion


		Transform prefab = GetPrefab(matPath);
		if (prefab == null)
		{
			Debug.LogWarning("The path _ " + matPath + " _ is   not  exit!!!!!!!!!!!!!!!!!");
			return null;
		}
		SpriteRenderer spriteRenderer = prefab.GetComponent<SpriteRenderer>();
		Sprite tem= spriteRenderer.sprite;

		SpritesdDictionary.Add(name, spriteRenderer);

		return tem;
	}
	[CanBeNull]
	public static   Texture SpriteOfHero([CanBeNull] string name,bool isSprite)
	{
		////防止空值传入如果为空 那么返回null
		if (string.IsNullOrEmpty(name))
		{
			Debug.LogWarning("The name _ " + name + " _is   not  exit!!!!!!!!!!!!!!!!!");
			return null;
		}
		//通过名字得到 其对应的路径
		string matPath = "TexturePrefab/" + name;

		#region  加载过texture
		////如果之前已经load
		if (RawImageDictionary.ContainsKey(name))
		{
			return RawImageDictionary[name].texture;
		}
		#endregion


		Transform prefab = GetPrefab(matPath);
		if (prefab == null)
		{
			Debug.LogWarning("The path _ " + matPath + " _ is   not  exit!!!!!!!!!!!!!!!!!");
			return null;
		}
		RawImage spriteRenderer = prefab.GetComponent<RawImage>();
		Texture tem= spriteRenderer.texture;

		RawImageDictionary.Add(name, spriteRenderer);

		return tem;
	}
	/// <summary>
	/// _s the instance of effect.
	/// </summary>
	/// <returns>The _s instance of effect.</returns>
	/// <param name="parent">Parent.</param>
	/// <param name="name">Name.</param>
	public static Transform GetTheParticleSystem([NotNull]Transform parent, string name)
	{
		Transform particleSystem = ResourceManager.Instance.GetEffect(name);
		particleSystem.SetParent(parent);

		particleSystem.localPosition = Vector3.zero;
		particleSystem.localScale = Vector3.one;
		particleSystem.SetAsLastSibling();
		
		return particleSystem;
	}

	/// <summary>
	/// The font of game.
	/// </summary>
	/// <returns>The font of game.</returns>
	/// <param name="name">Name.</param>
	[CanBeNull]
	public static Font FontOfGame([CanBeNull]string name)
	{
		#region 防止空值传入如果为空 那么返回null
		////如果为空 那么返回null
		if (string.IsNullOrEmpty(name))
		{
			Debug.LogWarning("The font name " + name + "_is   not  exit!!!!!!!!!!!!!!!!!");
			return null;
		}
		#endregion

		//通过名字得到 其对应的字体路径
		string fontPath = "Font/" + name;
		#region  加载字体
		if (FontDictionary.ContainsKey(name))
		{
			return FontDictionary[name];
		}

		#endregion
		Font font = Resources.Load<Font>(fontPath);
		FontDictionary.Add(name, font);
		return font;
	}

	/// <summary>
	/// Clears the three static asset caches, but not FontDictionary or the per-instance drop,
	/// sprite and effect caches.
	/// </summary>
	public void ReleaseRes()
	{
		MyPrefabDictionary.Clear ();
		SpritesdDictionary.Clear ();
		RawImageDictionary.Clear ();
	}
}
