/*
 * Instantiates one particle prefab per FX entry as a child of this object, then plays or clears
 * those instances by entry. Non-UI managers build their set 0.2 s after Start. UI managers wait
 * 0.4 s after each OnEnable, and first read the world scale of the canvas tagged "Finish" so the
 * particles size with it. The hasAlreadyInstanciated flag keeps repeated enables from building a
 * second set. The created instances are kept in each entry's particleReference for PlayFX and
 * KillAllParticles.
 */
using UnityEngine;

public class FXManager : MonoBehaviour 
{
    public FX[] fxList;
    public bool isUI;
    private Vector3 canvasScale;

    private bool hasAlreadyInstanciated;

	void Start () 
    {
        if (!isUI)
        {
            // Invoke finds wait by its name, so renaming that method silently stops the
            // instantiation.
            Invoke("wait", 0.2f);
        }
	}

    void OnEnable()
    {
        if(isUI)
            Invoke("wait", 0.4f);
    }

	private void wait()
	{
        if(isUI)
        {
	        GameObject canvas = GameObject.FindGameObjectWithTag("Finish");
            canvasScale = canvas.GetComponent<RectTransform>().lossyScale;
        }
        if(!hasAlreadyInstanciated)
            InstantiateAllFX();
	}

    public void InstantiateAllFX()
    {
        for (int i = 0; i < fxList.Length; i++) 
        {
            GameObject tempParticleReference = Instantiate(fxList[i].particleObjPrefab);
            tempParticleReference.transform.SetParent(this.gameObject.transform);
            if(!isUI)
            {
                tempParticleReference.transform.localScale = Vector3.one;
            }
            else
            {
                // For example, a canvas lossyScale of (0.01, 0.01, 0.01) gives a local scale of
                // (1, 1, 1).
                tempParticleReference.transform.localScale = canvasScale * 100;
                tempParticleReference.transform.localPosition = Vector3.zero;
            }
            fxList[i].particleReference = tempParticleReference;  
        }
        // The flag is checked only in wait. Calling InstantiateAllFX again directly builds another
        // set and overwrites the stored references.
        hasAlreadyInstanciated = true;
    }

	public void PlayFX(string fxName)
	{
		FX fxParticle = GetFXByName(fxName);	
		PlayAllParticles(fxParticle);
	}

	/// <summary>
	/// Returns the first entry with a matching name, or null if none matches, which
	/// PlayAllParticles tolerates.
	/// </summary>
	public FX GetFXByName(string fxName)
	{
		for (int i = 0; i < fxList.Length; i++) 
		{
			if(fxList[i].fxName == fxName)
			{
				return fxList[i];
			}
		}
		return null;
	}

	private void PlayAllParticles(FX particleSystem)
	{
		int childrenCount = 0;
	    if (particleSystem != null && particleSystem.particleReference != null)
	    {
	     	ParticleSystem[] particlesChildren = particleSystem.particleReference.GetComponentsInChildren<ParticleSystem>(); 	
	        if (particlesChildren != null) 
	        {
	            childrenCount = particlesChildren.Length;
	            if(childrenCount > 0)
	            {
	            	for (int i = 0; i < childrenCount; i++) 
	            	{
	            		particlesChildren[i].Play();			
	            	}
	            }
	        }
	    }
	}

    public void KillAllParticles(FX particleSystem)
    {
        int childrenCount = 0;
        // Unlike PlayAllParticles, there is no null check here, so the entry must exist and
        // InstantiateAllFX must already have run. Clear removes the live particles but does not
        // stop emission.
        ParticleSystem[] particlesChildren = particleSystem.particleReference.GetComponentsInChildren<ParticleSystem>();
        childrenCount = particlesChildren.Length;
        if(childrenCount > 0)
        {
            for (int i = 0; i < childrenCount; i++) 
            {
                particlesChildren[i].Clear();         
            }
        }
    }

}
