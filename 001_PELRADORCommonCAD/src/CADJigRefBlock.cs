/*
 * Drives an interactive drag of a block reference. On each cursor sample the jig shows a point
 * prompt whose keywords depend on the rotate and scale flags, and it keeps the newest point.
 * Update then moves the reference's insertion point to that point. The constructor without flags
 * leaves both flags false.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace PELRADOR.Common.CAD
{
	/// <summary>
	/// 块参照動態拖拉類
	/// </summary>
	public class CADJigRefBlock : EntityJig {
		private Entity moveEnt;
		private Point3d ptTo;
		private string promp;
		private bool isAddR;
		private bool isAddSc;
		
		/// <summary>
		/// 捕获拖拉类
		/// </summary>
		/// <param name="ent">需拖拉的实体</param>
		/// <param name="strPromp">提示信息</param>
		public CADJigRefBlock(Entity ent, string strPromp) : base(ent) {
			moveEnt = ent;
			promp = strPromp;
		}

		/// <summary>
		/// 捕获拖拉类
		/// </summary>
		/// <param name="ent">需拖拉的实体</param>
		/// <param name="strPromp">提示信息</param>
		/// <param name="isAddR">是否能捕获旋转关键词</param>
		/// <param name="isAddSc">是否能捕获比例关键词</param>
		public CADJigRefBlock(Entity ent, string strPromp, bool isAddR,bool isAddSc) : base(ent) {
			moveEnt = ent;
			promp = strPromp;
			this.isAddR=isAddR;
			this.isAddSc=isAddSc;
		}
		
		/// <summary>
		/// 捕获拖拉类
		/// </summary>
		/// <param name="ent">需拖拉的实体</param>
		/// <param name="strPromp">提示信息</param>
		/// <param name="isAddR">是否能捕获旋转关键词</param>
		public CADJigRefBlock(Entity ent, string strPromp,bool isAddR) : base(ent) {
			moveEnt = ent;
			promp = strPromp;
			this.isAddR=isAddR;
		}
		
		/// <summary>
		/// Keywords by flags: with neither flag only Undo is offered, with both R, S and RS are
		/// offered, and with a single flag only its own keyword (R or S) is offered.
		/// </summary>
		protected override SamplerStatus Sampler(JigPrompts prompts) {
			JigPromptPointOptions jo = new JigPromptPointOptions(promp);
			if(!isAddR && !isAddSc){
				jo.Keywords.Add("Undo","Undo","放弃(U)");
			}else{
				if(isAddR && isAddSc){
					jo.Keywords.Add("R","R","旋转(R)");
					jo.Keywords.Add("S","S","缩放(S)");
					jo.Keywords.Add("RS","RS","旋转并缩放(RS)");
				}else{
					if(isAddR){
						jo.Keywords.Add("R","R","旋转(R)");
					}else if(isAddSc){
						jo.Keywords.Add("S","S","缩放(S)");
					}
				}
			}
			PromptPointResult ppr = prompts.AcquirePoint(jo);
			Point3d pt = ppr.Value;
			// Returning NoChange when the sampled point equals the stored one lets the jig skip a
			// redraw. ptTo starts at the default origin, so a first sample exactly at the origin
			// reports NoChange.
			if (ptTo != pt) {
				ptTo = pt;
				return SamplerStatus.OK;
			} else {
				return SamplerStatus.NoChange;
			}
		}
		
		/// <summary>
		/// The cast assumes the dragged entity is a BlockReference. Any other entity type throws,
		/// and that is reported as false.
		/// </summary>
		protected override bool Update() {
			try {
				((BlockReference) moveEnt).Position = ptTo;
			} catch (System.Exception) {
				return false;
			}
			return true;
		}
	}
}
