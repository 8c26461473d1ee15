/*
 * Advances reaction fcs[i] of the container by one time step. A first pass flags a present
 * reactant marked "x" or "MARK_B". A second pass checks whether every reactant can cover the
 * step's demand, and if any falls short a cap is set by the scarcest reactant. Reactants are then
 * subtracted, sharing the amount between the "x" and "SUFFIX_B" forms and lowering precipitate
 * tallies. Products are then added, with solids, gases and some named reactions also feeding the
 * precipitate, bubble and smoke tallies.
 */
using System.Runtime.CompilerServices;

public static partial class ChemKernel
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void fanying_danxiang(object chemContainer, int i, float d_fanying_sd, float fStepTime)
	{
		ChemContainer container = (ChemContainer)chemContainer;
		bool markedWithoutChendian = false;
		bool markedReactant = false;
		bool otherMarkedReactant = false;
		string reactant;
		int a;

		// Stops at the first reactant that is found, holds more than 1e-10 mol and carries the "x"
		// or "MARK_B" marker; only that reactant's marker sets the flags used for product routing.
		for (a = 0; a < container.fcs[i].reactantCount; a++)
		{
			reactant = container.fcs[i].strReactant[a];
			int ypIndex = ChemCommon.ypname_to_index_in_ChemContainer_Ignore_SubWutai(container, reactant);
			if (ypIndex == -1 || !(container.yp_mol[ypIndex] > 1e-10))
			{
				continue;
			}
			if (yp_biao_shi(reactant) == "x")
			{
				markedReactant = true;
				if (container.chendian_mol[ypIndex] < 1e-10)
				{
					markedWithoutChendian = true;
				}
				break;
			}
			if (yp_biao_shi(reactant) == "MARK_B")
			{
				otherMarkedReactant = true;
				break;
			}
		}

		bool enough = true;
		// Sums moles over every species whose symbol starts with the reactant name minus its last
		// character, so its related forms count together. Example: coefficient 2, fSpeed 0.5,
		// fStepTime 0.1 and d_fanying_sd 1 give a demand of 0.1; with 0.08 available, enough
		// becomes false.
		for (a = 0; a < container.fcs[i].reactantCount; a++)
		{
			reactant = container.fcs[i].strReactant[a];
			float available = 0f;
			for (int p = 0; p < container.yp.Count; p++)
			{
				if (container.yp[p].symbol.StartsWith(reactant.Substring(0, reactant.Length - 1)))
				{
					available += container.yp_mol[p];
				}
			}
			if (container.fcs[i].iReactant[a] * container.fcs[i].fSpeed * fStepTime * d_fanying_sd > available)
			{
				enough = false;
			}
		}

		// limit stays 0 when every reactant covers the demand, because it is only read when enough
		// is false.
		float limit = 0f;
		if (!enough)
		{
			float total = 0f;
			reactant = container.fcs[i].strReactant[0];
			int enp;
			int tetp;
			if (yp_biao_shi(reactant) == "x")
			{
				enp = ChemCommon.ypname_to_index_in_ChemContainer(container, yp_chem_sign(reactant) + "x");
				tetp = ChemCommon.ypname_to_index_in_ChemContainer(container, yp_chem_sign(reactant) + "SUFFIX_B");
			}
			else
			{
				enp = ChemCommon.ypname_to_index_in_ChemContainer(container, reactant);
				tetp = -1;
			}
			if (enp != -1)
			{
				total += container.yp_mol[enp];
			}
			if (tetp != -1)
			{
				total += container.yp_mol[tetp];
			}
			// limit is the reaction extent the first reactant can supply; the loop below lowers it
			// for any reactant that supplies less. Example: 0.08 mol at coefficient 2 gives 0.04;
			// a second reactant with 0.03 mol at coefficient 1 lowers it to 0.03.
			limit = total / container.fcs[i].iReactant[0];

			for (a = 1; a < container.fcs[i].reactantCount; a++)
			{
				float mol = 0f;
				reactant = container.fcs[i].strReactant[a];
				if (yp_biao_shi(reactant) == "x")
				{
					enp = ChemCommon.ypname_to_index_in_ChemContainer(container, yp_chem_sign(reactant) + "x");
					tetp = ChemCommon.ypname_to_index_in_ChemContainer(container, yp_chem_sign(reactant) + "SUFFIX_B");
				}
				else
				{
					enp = ChemCommon.ypname_to_index_in_ChemContainer(container, reactant);
					tetp = -1;
				}
				if (enp != -1)
				{
					mol += container.yp_mol[enp];
				}
				if (tetp != -1)
				{
					mol += container.yp_mol[tetp];
				}
				if (container.fcs[i].iReactant[a] * limit > mol)
				{
					total = mol;
					limit = total / container.fcs[i].iReactant[a];
				}
			}
		}

		for (a = 0; a < container.fcs[i].reactantCount; a++)
		{
			reactant = container.fcs[i].strReactant[a];
			int enp;
			int tetp;
			if (yp_biao_shi(reactant) == "x")
			{
				enp = ChemCommon.ypname_to_index_in_ChemContainer(container, yp_chem_sign(reactant) + "x");
				tetp = ChemCommon.ypname_to_index_in_ChemContainer(container, yp_chem_sign(reactant) + "SUFFIX_B");
				// When only the "SUFFIX_B" form exists, it takes the primary slot, so the whole
				// amount comes from it.
				if (enp == -1 && tetp != -1)
				{
					enp = tetp;
					tetp = -1;
				}
			}
			else
			{
				enp = ChemCommon.ypname_to_index_in_ChemContainer(container, reactant);
				tetp = -1;
			}
			if (enp == -1)
			{
				if (enough)
				{
					UnityEngine.Debug.LogError("ChemKernel 化学反应引擎找不到：");
				}
				else
				{
					UnityEngine.Debug.LogError("ChemKernel 化学反应引擎找不到：" + container.labObj.name + "containerData.yp 含有 " + yp_chem_sign(reactant) + "的物质不包括");
				}
				continue;
			}

			float molA = container.yp_mol[enp];
			float molB = 0f;
			if (tetp != -1)
			{
				molB = container.yp_mol[tetp];
			}
			float adddic = enough
				? container.fcs[i].iReactant[a] * container.fcs[i].fSpeed * fStepTime * d_fanying_sd
				: container.fcs[i].iReactant[a] * limit;
			// Each reactant overwrites fLastMol, so after the loop it holds the last reactant's
			// consumption.
			container.fcs[i].fLastMol = adddic;

			float adddu = 0f;
			float chendian_mol_adddu = 0f;
			if (tetp == -1)
			{
				adddu = adddic;
				container.yp_mol[enp] -= adddu;
			}
			else if (molA + molB < 1e-26)
			{
				container.yp_mol[enp] = 0f;
				container.yp_mol[tetp] = 0f;
			}
			else
			{
				// The amount is shared in proportion to each form's moles. Example: adddic 0.03,
				// molA 0.02 and molB 0.01 give 0.02 and 0.01.
				adddu = adddic * molA / (molA + molB);
				chendian_mol_adddu = adddic * molB / (molA + molB);
				container.yp_mol[enp] -= adddu;
				container.yp_mol[tetp] -= chendian_mol_adddu;
			}

			// The precipitate count drops by the consumed amount but not below zero;
			// chendian_mol_reduce records only what was actually removed.
			if (yp_biao_shi(container.yp[enp].symbol) == "x" && container.chendian_mol[enp] > 0f)
			{
				if (container.chendian_mol[enp] > adddu)
				{
					container.chendian_mol[enp] -= adddu;
					container.chendian_mol_reduce[enp] += adddu;
				}
				else
				{
					container.chendian_mol_reduce[enp] += container.chendian_mol[enp];
					container.chendian_mol[enp] = 0f;
				}
			}

			if (tetp != -1 && yp_biao_shi(container.yp[tetp].symbol) == "x" && container.chendian_mol[tetp] > 0f)
			{
				if (container.chendian_mol[tetp] > chendian_mol_adddu)
				{
					container.chendian_mol[tetp] -= chendian_mol_adddu;
					container.chendian_mol_reduce[tetp] += chendian_mol_adddu;
				}
				else
				{
					container.chendian_mol_reduce[tetp] += container.chendian_mol[tetp];
					container.chendian_mol[tetp] = 0f;
				}
			}
		}

		for (a = 0; a < container.fcs[i].productCount; a++)
		{
			int ypIndex = ChemCommon.ypname_to_index_in_ChemContainer(container, container.fcs[i].strProduct[a]);
			float adddic = enough
				? container.fcs[i].iProduct[a] * container.fcs[i].fSpeed * fStepTime * d_fanying_sd
				: container.fcs[i].iProduct[a] * limit;
			container.yp_mol[ypIndex] += adddic;

			// A solid product counts as precipitate only with more than 0.01 of liquid, no present
			// "x" reactant found and a reaction not named "REACTION_B".
			if (container.yp[ypIndex].i_wutai == ChemCommon.WUTAI_GUTI && container.liquidV > 0.01 && !markedReactant && container.fcs[i].name != "REACTION_B")
			{
				container.chendian_mol[ypIndex] += adddic;
				container.chendian_mol_add[ypIndex] += adddic;
			}

			// A gas product goes to no bubble pool when a present "MARK_B" reactant was found.
			if (container.yp[ypIndex].i_wutai == ChemCommon.WUTAI_QITI && !otherMarkedReactant)
			{
				// markedWithoutChendian is set only when a present "x" reactant had no precipitate. Gas then goes
				// to bubble pool A, otherwise to pool B.
				if (markedWithoutChendian)
				{
					container.qi_pao_molA += adddic;
				}
				else
				{
					container.qi_pao_molB += adddic;
				}
			}

			// For these three reactions, every product amount is also added to the smoke tally.
			if (container.fcs[i].name == "REACTION_D" || container.fcs[i].name == "REACTION_C" || container.fcs[i].name == "REACTION_A")
			{
				container.smoke_mol[ypIndex] += adddic;
			}
		}
	}
}
