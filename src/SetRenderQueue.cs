/*
 * Each frame replaces the renderer's material with a copy of its shared material set to
 * renderQueue, then destroys the previous copy; a particle system's renderer is the fallback.
 */
using UnityEngine;

/// <summary>
/// Sets the renderqueue attached to mesh in the scene.
/// </summary>

public class SetRenderQueue : MonoBehaviour
{
	public int renderQueue = 0;

	Renderer ren;
	Material mMat;

	void Start ()
	{
		ren = GetComponent<Renderer>();

		if (ren == null)
		{
			var p = GetComponent<ParticleSystem>();
			if (p != null) ren = p.GetComponent<Renderer>();
		}
	}

	void Update ()
	{
		if (ren != null)
		{
			Material oldMat = mMat;
			mMat = new Material(ren.sharedMaterial);
			mMat.renderQueue = renderQueue;
			ren.material = mMat;
			if (oldMat != null) Destroy(oldMat);
		}
	}

	void OnDestroy ()
	{
		// Frees the last copy made by Update.
		if (mMat != null) Destroy(mMat);
	}
}
