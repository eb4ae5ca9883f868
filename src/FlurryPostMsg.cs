/*
 * Each DPK_ method sends one analytics event through MyFlurry.logEvent, but only while
 * DefineCenter.sOpenFlurry is true. The event name is DefineCenter.sProductName followed by a
 * fixed suffix that matches the method name. Every event is sent as timed. StartInfo, Start and
 * Update do nothing.
 */
using UnityEngine;
	public class FlurryPostMsg : MonoBehaviour
	{
		private void Start()
		{
		}
		private void Update()
		{
		}
		public static void StartInfo()
		{
		}
		public static void DPK_StartPuzzle()
		{
			// The flag is checked first, so when sOpenFlurry is false no name is built and nothing
			// reaches MyFlurry.
			if (!DefineCenter.sOpenFlurry)
			{
				return;
			}
			// With sProductName "X" the event is named "XDPK_StartPuzzle"; true marks it as timed.
			MyFlurry.logEvent(DefineCenter.sProductName + "DPK_StartPuzzle", true);
		}
		public static void DPK_AccountLogin()
		{
			if (!DefineCenter.sOpenFlurry)
			{
				return;
			}
			MyFlurry.logEvent(DefineCenter.sProductName + "DPK_AccountLogin", true);
		}
		public static void DPK_CilckFightBtn()
		{
			if (!DefineCenter.sOpenFlurry)
			{
				return;
			}
			// The suffix keeps the method's own spelling, so changing either string changes which
			// event name is reported.
			MyFlurry.logEvent(DefineCenter.sProductName + "DPK_CilckFightBtn", true);
		}
		public static void DPK_CilckPetBtn()
		{
			if (!DefineCenter.sOpenFlurry)
			{
				return;
			}
			MyFlurry.logEvent(DefineCenter.sProductName + "DPK_CilckPetBtn", true);
		}
		public static void DPK_CilckStoreBtn()
		{
			if (!DefineCenter.sOpenFlurry)
			{
				return;
			}
			MyFlurry.logEvent(DefineCenter.sProductName + "DPK_CilckStoreBtn", true);
		}
		public static void DPK_CilckGashaponBtn()
		{
			if (!DefineCenter.sOpenFlurry)
			{
				return;
			}
			MyFlurry.logEvent(DefineCenter.sProductName + "DPK_CilckGashaponBtn", true);
		}
		public static void DPK_CilckSocialBtn()
		{
			if (!DefineCenter.sOpenFlurry)
			{
				return;
			}
			MyFlurry.logEvent(DefineCenter.sProductName + "DPK_CilckSocialBtn", true);
		}
		public static void DPK_CilckOtherBtn()
		{
			if (!DefineCenter.sOpenFlurry)
			{
				return;
			}
			MyFlurry.logEvent(DefineCenter.sProductName + "DPK_CilckOtherBtn", true);
		}
	}
