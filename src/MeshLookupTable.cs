/// <summary>
/// Holds inspector-assigned meshes for level pieces, two atlas materials, a marker object and a few
/// settings, and has no behaviour of its own. Its public fields let other components reach these
/// shared assets through one object.
/// </summary>
[System.Serializable]
public class MeshLookupTable : UnityEngine.MonoBehaviour
{
	public bool torchParticlesOn;
	/// <summary>
	/// Defaults to 8 unless the inspector sets another value.
	/// </summary>
	public int lightMapResolution = 8;
	/// <summary>
	/// Any mesh field left unassigned in the inspector is null, so code reading it has to allow for
	/// that.
	/// </summary>
	public UnityEngine.Mesh altarMesh;
	public UnityEngine.Mesh archMesh;
	public UnityEngine.Mesh blockMesh;
	public UnityEngine.Mesh blockTanMesh;
	public UnityEngine.Mesh breakableWallMesh;
	public UnityEngine.Mesh catapultShaftMesh;
	public UnityEngine.Mesh catapultFrameMesh;
	public UnityEngine.Mesh columnMesh;
	public UnityEngine.Mesh columnTanMesh;
	public UnityEngine.Mesh cornerMesh;
	public UnityEngine.Mesh cornerTanMesh;
	public UnityEngine.Mesh doorMetalMesh;
	public UnityEngine.Mesh doorMetalFrameMesh;
	public UnityEngine.Mesh doorMetalDoubleLeftMesh;
	public UnityEngine.Mesh doorMetalDoubleRightMesh;
	public UnityEngine.Mesh doorMetalDoubleFrameMesh;
	public UnityEngine.Mesh doorWoodMesh;
	public UnityEngine.Mesh doorWoodFrameMesh;
	public UnityEngine.Mesh doorWoodDoubleLeftMesh;
	public UnityEngine.Mesh doorWoodDoubleRightMesh;
	public UnityEngine.Mesh doorWoodDoubleFrameMesh;
	public UnityEngine.Mesh enemyMesh;
	public UnityEngine.Mesh enemyFireMesh;
	public UnityEngine.Mesh fortressCornerMesh;
	public UnityEngine.Mesh fortressCornerTanMesh;
	public UnityEngine.Mesh fortressWallMesh;
	public UnityEngine.Mesh fortressWallTanMesh;
	public UnityEngine.Mesh generatorMesh;
	public UnityEngine.Mesh generatorBulbMesh;
	public UnityEngine.Mesh jailWallMesh;
	public UnityEngine.Mesh moveableBlockMesh;
	public UnityEngine.Mesh obstacleDarknessMesh;
	public UnityEngine.Mesh obstacleDarknessBaseMesh;
	public UnityEngine.Mesh oilPuddleMesh;
	public UnityEngine.Mesh portculusMesh;
	public UnityEngine.Mesh portculusFrameMesh;
	public UnityEngine.Mesh portculusTanMesh;
	public UnityEngine.Mesh portculusTanFrameMesh;
	public UnityEngine.Mesh railingMesh;
	public UnityEngine.Mesh railingCornerMesh;
	public UnityEngine.Mesh railingEndMesh;
	public UnityEngine.Mesh ropeBridgeMesh;
	public UnityEngine.Mesh runeMesh;
	public UnityEngine.Mesh spawnPointMesh;
	public UnityEngine.Mesh stairsBackMesh;
	public UnityEngine.Mesh stairsMesh;
	public UnityEngine.Mesh stoneBridgeMesh;
	public UnityEngine.Mesh stoneBridgeTanMesh;
	public UnityEngine.Mesh switchMesh;
	public UnityEngine.Mesh torch_StandingMesh;
	public UnityEngine.Mesh torch_WallMesh;
	/// <summary>
	/// Two materials stored next to the meshes; nothing in this class chooses between them.
	/// </summary>
	public UnityEngine.Material atlasMaterial;
	public UnityEngine.Material atlasDynMaterial;
	public UnityEngine.GameObject missingScriptMarker;
	public int[] a;
}
