using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class MoleculeJobTests
{
    /// <summary>
    /// Compares with a tolerance of 1e-4, because positions pass through float rotations and scales
    /// and will not match exactly.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-4f, expected + " != " + actual);
    }

    /// <summary>
    /// Looks the colour up by the row of sName in FenZi_S.sName. A name missing from that table
    /// gives row -1, and the index throws.
    /// </summary>
    static Color Colour(string sName) { return FenZi_S.color[MoleculeLab.Row(sName)]; }

    [Fact]
    public void AMoleculeRegistersInAwakeAndItsStartBuildsOneAtomPerAtomAndOneBondPerBond()
    {
        MoleculeLab.Start();
        LabObjectFenZi methane = MoleculeLab.Add<CH4_S>(new Vector3(1f, 2f, 0f));
        // Awake alone registers the molecule, so Lab3D.labObjs holds exactly this object before
        // any frame runs.
        Assert.Same(methane, Assert.Single(Lab3D.labObjs));
        Assert.Equal(methane.gmeObj.name, methane.name);

        // Its own Start builds it in ball and stick.
        PlayerLoop.Tick(0.02f);
        TestLab.NoErrors();

        Assert.Equal("甲烷", methane.sName);
        Assert.Equal("CH4", methane.sFenZiShi);
        Assert.Equal(5, methane.atomes.Count);
        Assert.Equal(4, methane.bonds.Count);
        Transform root = methane.gmeObj.transform;
        // Ball and stick gives one child per atom and then one per bond: 5 + 4 = 9. Atoms come
        // first, so bond j is child 5 + j.
        Assert.Equal(9, root.childCount);
        for (int i = 0; i < 5; i++)
        {
            Transform atom = root.GetChild(i);
            // The first atom takes the "CeO2" row of the atom table and the other four take the
            // "ZnO" row, for both size and colour.
            string row = i == 0 ? "CeO2" : "ZnO";
            Assert.Equal("C " + (i + 1), atom.name);
            Near(methane.atomes[i].localPosition, atom.localPosition);
            Near(Vector3.one * FenZi_S.fSize[MoleculeLab.Row(row)] / 100f, atom.localScale);
            Assert.Equal(Colour(row), atom.GetComponent<MeshRenderer>().material.color);
        }
        for (int j = 0; j < 4; j++)
        {
            Transform bond = root.GetChild(5 + j);
            Vector3 c = methane.atomes[0].localPosition, h = methane.atomes[j + 1].localPosition;
            Near(c, bond.localPosition);
            Near((h - c).normalized, bond.localRotation * Vector3.forward);
            // A bond's z scale is half the distance between its atoms; one unit of z scale spans
            // two units of length.
            Assert.Equal(Vector3.Distance(c, h) / 2f, bond.localScale.z, 4);
        }
        // C-H bonds of 1.09 and tetrahedral angles, as shipped.
        Assert.Equal(1.09f, methane.bonds[0].length, 2);
        Vector3 a = methane.atomes[1].localPosition - methane.atomes[0].localPosition;
        Vector3 b = methane.atomes[2].localPosition - methane.atomes[0].localPosition;
        Assert.InRange(Vector3.Angle(a, b), 109f, 110f);
        Near(new Vector3(1f, 2f, 0f), root.position);
        // The model root takes the component's GameObject position and a uniform scale of 0.2.
        Near(Vector3.one * 0.2f, root.localScale);
    }

    /// <summary>
    /// Every molecule component (each one holding a LabObjectFenZi) runs the same Awake and Start over its own
    /// shipped description: atoms and bonds, each bond as long as its atoms are apart, and a ball-and-stick model
    /// of one part per atom and per bond, with nothing logged.
    /// </summary>
    [Fact]
    public void EveryMoleculeComponentBuildsItsModelFromItsShippedDescription()
    {
        var failures = new List<string>();
        Type[] components = typeof(RunModelShow_S).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))
            && t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Any(f => f.FieldType == typeof(LabObjectFenZi))).ToArray();
        // The count comes from reflection, so adding or removing a molecule component breaks this
        // until 39 is updated.
        Assert.Equal(39, components.Length);
        foreach (Type component in components)
        {
            MoleculeLab.Start();
            var go = new GameObject("Molecule");
            go.AddComponent(component);
            PlayerLoop.Tick(0.02f);
            var fenZi = (LabObjectFenZi)Lab3D.FindLabObjectByName(go.name);
            int parts = fenZi.gmeObj.transform.childCount;
            // Failures are collected rather than asserted, so one run lists every broken
            // component. Bond atom indices are 1-based, hence the - 1.
            if (fenZi.atomes.Count == 0 || fenZi.bonds.Count == 0 || parts != fenZi.atomes.Count + fenZi.bonds.Count
                || TestLab.Errors.Count + TestLab.Warnings.Count > 0 || fenZi.bonds.Any(b => Mathf.Abs(b.length
                    - Vector3.Distance(fenZi.atomes[b.atomIndex1 - 1].localPosition, fenZi.atomes[b.atomIndex2 - 1].localPosition)) > 1e-3f))
                failures.Add(component.Name + ": " + fenZi.atomes.Count + " atoms, " + fenZi.bonds.Count + " bonds, " + parts + " parts "
                    + string.Join(" ", TestLab.Errors.Concat(TestLab.Warnings).Select(e => e.Split('\n')[0])));
        }
        Assert.True(failures.Count == 0, string.Join("\n", failures));
    }

    [Fact]
    public void SwitchingTheSelectedMoleculesDisplayRebuildsItsModelInThatStyle()
    {
        RunModelShow_S show = MoleculeLab.Start();
        LabObjectFenZi water = MoleculeLab.Add<H2O_S>(Vector3.zero);
        PlayerLoop.Tick(0.02f);
        Transform root = water.gmeObj.transform;
        // Three atoms plus two bonds.
        Assert.Equal(3 + 2, root.childCount);
        Lab3D.lastSelectedGmeObjName = water.name;

        // Space-filling: the three atoms at three times their size, no bonds.
        show.OnButtonBiLiDown();
        Assert.Equal(ShowLine.BILI, water.sModelType);
        Assert.Equal(3, root.childCount);
        Assert.Equal(3f * FenZi_S.fSize[MoleculeLab.Row("HF")] / 100f, root.GetChild(0).localScale.x, 4);

        // Stick: each bond is two half sticks, each coloured by its own atom, with a small cap at each end.
        show.OnButtonBangZhuangDown();
        Assert.Equal(ShowLine.BANGZHUANG, water.sModelType);
        // Two bonds of four children each, read below as half, cap, half, cap.
        Assert.Equal(2 * 4, root.childCount);
        Transform oSide = root.GetChild(0), hSide = root.GetChild(2);
        Assert.Equal(Colour("HF"), oSide.GetComponent<BondType1_S>().gmeBody.GetComponent<MeshRenderer>().material.color);
        Assert.Equal(Colour("ZnO"), hSide.GetComponent<BondType1_S>().gmeBody.GetComponent<MeshRenderer>().material.color);
        Assert.Equal(0.1f, root.GetChild(1).localScale.x, 4);

        // Back to ball and stick.
        show.OnButtonQiuGunDown();
        Assert.Equal(3 + 2, root.childCount);
        // Back in ball and stick, the atoms are children 0 to 2 again, each named "C " plus its
        // 1-based index.
        Assert.Equal(new[] { "C 1", "C 2", "C 3" }, Enumerable.Range(0, 3).Select(i => root.GetChild(i).name));
    }
}
