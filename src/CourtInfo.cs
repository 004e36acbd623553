/*
 * Applies a court's setup to the InPlayManager when this component wakes. The court's south and
 * north roots move under deActive_South and deActive_North, and an optional texture, color and
 * skybox replace the current ones. If there is no manager or a root is missing, nothing is
 * applied. Three frames later, the court texture is set as _ShadowTex on the player, ball and
 * GameLogic_Shotderby renderers.
 */
using UnityEngine;
using System.Collections;

public class CourtInfo : MonoBehaviour {
	public GameObject  root_South; // 코트의 남쪽 정보
	public GameObject  root_North; // 코트의 북쪽 정보
	public Texture tex_Court;
	public Color courtColor;


	public Material skyboxMat;

	void Awake(){
		if(InPlayManager.Instnace == null){
			return;
		}
		if(root_South == null || root_North == null){
			return;
		}
		root_South.transform.parent = InPlayManager.Instnace.deActive_South.transform;
		root_North.transform.parent = InPlayManager.Instnace.deActive_North.transform;
		if(tex_Court != null){
			InPlayManager.Instnace.fieldMat.material.mainTexture = tex_Court;
			InPlayManager.Instnace.fieldMat.material.color = courtColor;
			StartCoroutine(Co_SetPlayerShadowTex(tex_Court));
		}
		if(skyboxMat != null){
			RenderSettings.skybox = skyboxMat;
		}
	}
	
	private IEnumerator Co_SetPlayerShadowTex(Texture tex){
		for(int i = 0;i < 3;i++){ yield return null; }
		PlayerInfo[] player = InPlayManager.Instnace.player;
		for(int i = 0;i < player.Length; i++){
			SkinnedMeshRenderer ren = player[i].GetComponentInChildren<SkinnedMeshRenderer>();
			if(ren != null){
				// Renderer.material gives this renderer its own material instance, so shared
				// materials are not changed.
				ren.material.SetTexture("_ShadowTex",tex);
			}
		}
		MeshRenderer render = InPlayManager.Instnace.ball.GetComponent<MeshRenderer>();
		if(render != null){
			render.material.SetTexture("_ShadowTex",tex);
		}
		if(GameLogic_Shotderby.instance != null){
			var ren =GameLogic_Shotderby.instance.playerMe.ren;
			if(ren != null){
				ren.material.SetTexture("_ShadowTex",tex);
			}
		}
	}
}
