/*
 * Sets up a free-floating vessel-shaped lab object with a bubble particle effect and keeps its
 * container state current each frame. Awake finds the child meshes and the particle child, and
 * outside of loading it creates and registers a LabObjectChem for this GameObject. Start fills
 * that object's labRongQi with a 23-row profile table and a 4-row volume table, builds the mesh,
 * and wires up the particle system. Start then calls Update once by hand, so drawing and the
 * container flags are set before the first frame. Each frame Update redraws and sets the flags,
 * and LateUpdate then corrects the particle system against the parent vessel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public class _FreeObjectForQiPu_S : MonoBehaviour
{
	private GameObject gmeBody;
    private string mlType;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA = null;
    /// <summary>
    /// Every profile and volume height in Start is multiplied by this value, and nothing shown here
    /// assigns it.
    /// </summary>
    private float initMeshScale = 0;

    /// <summary>
    /// Public so it can be supplied from outside. Start and every later callback dereference it
    /// without a null check.
    /// </summary>
    public LabObjectChem labObj;

    [MethodImpl (MethodImplOptions.NoInlining)]
    void Awake ()
	{
				gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith (base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (36358));
				gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (36406));
				gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (36436));
				gmeSolidMeshKeLi = new GameObject[10];
				for (int i = 0; i < 10; i++) {
						// Looks up ten children whose names share one prefix and end in the digits
						// 0 to 9. Slots whose lookup finds nothing keep whatever the helper
						// returns.
						gmeSolidMeshKeLi [i] = Lab3D.GetChildGameObjectStartsWith (base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (36476) + i);
				}
				// Start parses this string with float.Parse to scale the volume table, so it must
				// hold a number in the current culture's format.
				mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (36514);
				// While Lab3D.isLoading is true no object is created here, so labObj must already
				// hold a value before Start runs.
				if (!Lab3D.isLoading) {
						labObj = new LabObjectChem ();
						// The post-increment uses the counter's current value in the name and then
						// advances it, so objects created here get distinct numbers.
						base.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (36524) + Lab3D.ObjNameNO++;
						labObj.gmeObj = base.gameObject; 
						labObj.name = base.gameObject.name;
						labObj.showName = labObj.name;
						labObj.parentName = "";
						labObj.prefabName = "";
						labObj.isFreeObject = true;
						labObj.isRigidbody = false;
						labObj.isUseGravity = false;
						labObj.isKinematic = false;
						labObj.isMenuEnable = false;
						labObj.settingDialogName = "";
						Lab3D.labObjs.Add (labObj);
				}
		}


    [MethodImpl (MethodImplOptions.NoInlining)]
    void Start ()
	{
				int i;
				float fMeshScaleYADD;
				float fMeshScaleYSolidADD;
				i = 0;
				labObj.labRongQi.HRCount = 23;
				labObj.labRongQi.degStep = 6;
				labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
				fMeshScaleYADD = 0.0003f;
				// Each row's column 0 subtracts the first row's height, making heights relative to
				// row 0. With a scale of 1, row 1 gives 0.07771 - 0.07684 = 0.00087, and row 0 is
				// always exactly 0.
				fMeshScaleYSolidADD = 0.07684f * initMeshScale;
				labObj.labRongQi.HRStep [i, 0] = 0.07684f * initMeshScale - fMeshScaleYSolidADD;
				// Column 1 is lowered by 0.0003 times the scale in every row. Its base values rise
				// to 0.03461 at row 9 and then mostly fall, while column 0 grows in every row.
				labObj.labRongQi.HRStep [i, 1] = 0.01523f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.07771f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.01687f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.07879f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.01922f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.08017f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.02157f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.08242f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.02459f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.08498f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.02745f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.08825f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.03016f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.09096f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.03185f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.095f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.03364f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.10006f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.03461f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.10512f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.03451f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.10977f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.03374f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.11279f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.03302f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.11631f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.03216f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.12035f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.03068f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.12786f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.02674f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.13339f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.02127f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.13942f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.01529f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.16828f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.0192f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.16912f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.01948f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.1699f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.02021f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.17157f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.02094f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				labObj.labRongQi.HRStep [i, 0] = 0.17519f * initMeshScale - fMeshScaleYSolidADD;
				labObj.labRongQi.HRStep [i, 1] = 0.02183f * initMeshScale - fMeshScaleYADD * initMeshScale;
				i++;
				// The mesh is built only after all 23 HRStep rows are filled. This call must stay
				// after them and before HVStep is assigned.
				labObj.labRongQi.CreatInitMesh (true, true, true);

				labObj.labRongQi.HVCount = 4;
				labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
				i = 0;
				labObj.labRongQi.HVStep [i, 0] = 0.0f * initMeshScale;
				labObj.labRongQi.HVStep [i, 1] = 0;
				i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0312f * initMeshScale;
                // Volumes grow linearly with the parsed type value, as 100, 200 and 500 times the
                // value over 250. A parsed value of 250 gives 100, 200 and 500.
                labObj.labRongQi.HVStep[i, 1] = 100 * float.Parse(mlType)/250;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.063f * initMeshScale;
                labObj.labRongQi.HVStep[i, 1] = 200 * float.Parse(mlType)/250;
                i++;
                // Only this last row subtracts the solid offset. With a scale of 1 its height is
                // 0.15 - 0.07684 = 0.07316.
                labObj.labRongQi.HVStep[i, 0] = 0.15f * initMeshScale - fMeshScaleYSolidADD;
                labObj.labRongQi.HVStep[i, 1] = 500 * float.Parse(mlType)/250;
                i++;

                // The capacity is the last row's volume times one millionth, so a last volume of
                // 500 gives 0.0005.
                labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep [labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
                labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
				labObj.labRongQi.psLiquidQiPaoPosition = new Vector3 (0, 0.001f, 0);
				// The particle child must carry a ParticleSystem, or the module reads below fail
				// on a null reference.
				labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem> ();
				labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
				labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
				// The particle system is stopped at setup, so no bubbles show until something
				// starts it again.
				labObj.labRongQi.psSolidQiPao.Stop ();
                labObj.chemContainer.isInParentGas = true;
                labObj.chemContainer.isInParentLiquid = false;
                labObj.chemContainer.isInParentSolid = false;
				// Runs one Update pass at the end of setup.
				Update ();
		}


    [MethodImpl (MethodImplOptions.NoInlining)]
    void LateUpdate ()
	{
                    // This converts the bubble position into the parent vessel's local space. It
                    // does nothing when there is no parentLabObj, as in Update.
                    if (labObj.chemContainer.parentLabObj == null) return;
                    // Unity calls LateUpdate after every Update of the frame, so this uses the
                    // particle position reached after that frame's drawing.
                    Vector3 vec3WorldToLocal =  labObj.chemContainer.parentLabObj.gmeObj.transform.InverseTransformPoint(gmePSQiPaoTypeA.transform.position);
                    LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj.chemContainer.parentLabObj, vec3WorldToLocal, 0);

    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    void Update ()
	{
				// These three locals are new nulls on every call. Nothing passed back through them
				// is kept between frames.
				GameObject gmeFenMo = null;
				GameObject gmeXuanYe = null;
				GameObject gmeQiPao = null;
				labObj.labRongQi.DrawAll(labObj, ref gmeFenMo, ref gmeXuanYe, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
				// This is set after DrawAll and before DrawQiPao, so DrawQiPao sees a liquid
				// volume of 1 whatever DrawAll left there.
				labObj.labRongQi.liquidV = 1f;
				labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmeQiPao);
				labObj.chemContainer.isInParentGas = true;
				if (labObj.chemContainer.parentLabObj != null) {
						// The object counts as in the parent's liquid when its local y is strictly
						// below the parent's liquid height. Equal values count as outside.
						if (labObj.chemContainer.parentLabObj.labRongQi.liquidHeight > base.gameObject.transform.localPosition.y) {
								labObj.chemContainer.isInParentLiquid = true;
						} else {
								labObj.chemContainer.isInParentLiquid = false;
						}
				}
				// The gas flag is forced true and the solid flag false on every frame. Without a
				// parent, the liquid flag keeps its last value, which Start sets to false.
				labObj.chemContainer.isInParentSolid = false;
		}


    /// <summary>
    /// The body is empty, so calling it has no effect.
    /// </summary>
    [MethodImpl (MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys ()
	{
	}


    /// <summary>
    /// The body is empty, so calling it has no effect.
    /// </summary>
    [MethodImpl (MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys ()
	{

		}


    /// <summary>
    /// The body is empty, so calling it has no effect.
    /// </summary>
    [MethodImpl (MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink ()
	{

		}
}
