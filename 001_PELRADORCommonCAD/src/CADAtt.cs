/*
 * Reads, writes and converts the attributes of block references in an AutoCAD database. Most
 * methods walk a reference's AttributeCollection and open each AttributeReference through the
 * caller's transaction, which the caller must keep open and commit. Only the Database overload of
 * SetAttValue starts and commits its own transaction. Attributes are matched by tag, or by the
 * prompt of the block's AttributeDefinition: the block table record is walked and each prompt is
 * mapped to the reference with the same tag. AttToDBText copies an attribute into a text entity,
 * hides the attribute, and can narrow the text to a maximum width measured through the COM
 * bounding box.
 */
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Entity = Autodesk.AutoCAD.DatabaseServices.Entity;

namespace PELRADOR.Common.CAD
{
	/// <summary>
	/// 属性修改
	/// </summary>
    public class CADAtt
    {
		/// <summary>
		/// 块参照设置属性
		/// </summary>
		public static void SetAttValue(Transaction tr, BlockReference refEnt, Dictionary<string, string> dicAtts)
		{
			// Only attributes whose tag is a key in dicAtts are changed; the others keep their
			// text.
			AttributeCollection aColl = refEnt.AttributeCollection;
			foreach (ObjectId oId in aColl)
			{
                AttributeReference attRef = tr.GetObject(oId, OpenMode.ForWrite) as AttributeReference;
				string v;
				if (dicAtts.TryGetValue(attRef.Tag, out v))
				{
					attRef.TextString = v;
				}
            }
		}

		/// <summary>
		/// 块参照设置属性
		/// </summary>
		public static void SetAttValueByPrompt(Transaction tr, BlockReference refEnt, Dictionary<string, string> dicAtts)
        {
            // Keys here are prompts, not tags, and a prompt shared by several definitions reaches
            // only the first one found in the block definition.
            Dictionary<string, AttributeReference> dicAttReferences = GetAttPromptDicRef(tr, refEnt);
            foreach (var item in dicAtts.Keys)
            {
                if (dicAttReferences.ContainsKey(item)) //当构件引用没该属性时，跳过。
                {
                    // The references in this map were opened ForWrite by GetAttDic, so they can be
                    // assigned directly.
                    dicAttReferences[item].TextString = dicAtts[item];
                }
            }
        }
        /// <summary>
        /// 块参照设置属性
        /// </summary>
        public static void SetAttValue(Transaction tr, BlockReference refEnt, Dictionary<string, AttributeReference> dicAtts)
        {
            AttributeCollection aColl = refEnt.AttributeCollection;
            foreach (ObjectId oId in aColl)
            {
                AttributeReference attRef = tr.GetObject(oId, OpenMode.ForWrite) as AttributeReference;
                AttributeReference v;
                if (dicAtts.TryGetValue(attRef.Tag, out v))
                {
                    // Text, visibility and colour are copied from the source reference; position,
                    // height and other properties stay as they are.
                    attRef.TextString = v.TextString;
                    attRef.Invisible = v.Invisible;
                    attRef.Color = v.Color;
                }
            }
        }

		/// <summary>
		/// Returns the first attribute whose tag matches with case-sensitive comparison; it is
		/// opened ForWrite, so the caller can edit it in the same transaction.
		/// </summary>
		public static bool TryGetAttValue(Transaction tr, BlockReference refEnt, string tag, out AttributeReference attRe)
		{
			AttributeCollection aColl = refEnt.AttributeCollection;
			foreach (ObjectId oId in aColl)
			{
				AttributeReference attRef = tr.GetObject(oId, OpenMode.ForWrite) as AttributeReference;
				if (tag.Equals(attRef.Tag))
				{
					attRe = attRef;
					return true;
				}
			}
			attRe = null;
			return false;
		}
		/// <summary>
		/// 块参照设置属性
		/// </summary>
		public static void SetAttValue(Database db, BlockReference refEnt, Dictionary<string, string> dicAtts)
		{
			// This overload commits its own changes; the other SetAttValue overloads leave
			// committing to the caller.
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				AttributeCollection aColl = refEnt.AttributeCollection;
				foreach (ObjectId oId in aColl)
				{
					AttributeReference attRef = tr.GetObject(oId, OpenMode.ForWrite) as AttributeReference;
					string v;
					if (dicAtts.TryGetValue(attRef.Tag, out v))
					{
						attRef.TextString = v;
					}
				}
				tr.Commit();
			}

		}

		/// <summary>
		/// 获取属性字典
		/// </summary>
		public static Dictionary<string, string> GetAttValue(Transaction tr, BlockReference refEnt)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			AttributeCollection aColl = refEnt.AttributeCollection;
			foreach (ObjectId oId in aColl)
			{
				AttributeReference attRef = tr.GetObject(oId, OpenMode.ForRead) as AttributeReference;
				// Add throws if two attributes on the reference share a tag.
				d.Add(attRef.Tag, attRef.TextString);
			}
			return d;
		}

		/// <summary>
		/// 在当前空间加入属性
		/// </summary>
		public static void AddAtt(Database db, Transaction tr, BlockTableRecord myBtr, BlockReference refEnt, Point3d pt, string value, string tag, string prompt, double txtH, double wf, double ro, TextHorizontalMode tm, bool isHide)
		{
			// The definition uses the database's current text style and is appended to myBtr.
			AttributeDefinition attDef = new AttributeDefinition(pt, value, tag, prompt, db.Textstyle);//新属性定义
			attDef.Height = txtH;
			attDef.WidthFactor = wf;
			attDef.HorizontalMode = tm;
			// Left-aligned text is placed by Position alone; other modes are placed from
			// AlignmentPoint, so it is set to the same point.
			if (tm != TextHorizontalMode.TextLeft)
				attDef.AlignmentPoint = pt;
			attDef.Rotation = ro;
			
			myBtr.AppendEntity(attDef);
			tr.AddNewlyCreatedDBObject(attDef, true);

			AttributeReference attRef = new AttributeReference();
			attRef.SetPropertiesFrom(attDef);
			// BlockTransform maps the definition from block coordinates into the reference's
			// placement, so position, rotation and scale follow the reference.
			attRef.SetAttributeFromBlock(attDef, refEnt.BlockTransform);
			attRef.Invisible = isHide;
			refEnt.AttributeCollection.AppendAttribute(attRef);

			// Both new objects are registered with the transaction, so they are committed or
			// discarded with it.
			tr.AddNewlyCreatedDBObject(attRef, true);
		}
		

		/// <summary>
		/// 设置构件引用属性的显示与隐藏
		/// </summary>
		/// <param name="dicAttHideShow">值为false时显示属性，为true时隐藏属性</param>
		public static void SetAttHideShow(Database db, Transaction tr, BlockReference refEnt,Dictionary<string,bool> dicAttHideShow)
		{
			AttributeCollection aColl = refEnt.AttributeCollection;
			foreach (ObjectId oId in aColl)
			{
				AttributeReference attRef = tr.GetObject(oId, OpenMode.ForWrite) as AttributeReference;
				// Tags that are not in the dictionary keep their current visibility.
				if (dicAttHideShow.ContainsKey(attRef.Tag))
				{
					attRef.Invisible = dicAttHideShow[attRef.Tag];
				}
			}
		}
		/// <summary>
		/// 设置构件引用属性的显示与隐藏
		/// </summary>
		/// <param name="isHide">为false时显示属性，为true时隐藏属性</param>
		public static void SetAttHideShow(Database db, Transaction tr, BlockReference refEnt, List<string> lstAttTag, bool isHide)
		{
			AttributeCollection aColl = refEnt.AttributeCollection;
			foreach (ObjectId oId in aColl)
			{
				AttributeReference attRef = tr.GetObject(oId, OpenMode.ForWrite) as AttributeReference;
				if (lstAttTag.Contains(attRef.Tag))
				{
					attRef.Invisible = isHide;
				}
			}
		}

		/// <summary>
		/// 获取属性字典
		/// </summary>
        public static Dictionary<string, AttributeReference> GetAttDic(Transaction tr, BlockReference refEnt)
        {
            Dictionary<string, AttributeReference> d = new Dictionary<string, AttributeReference>();
            AttributeCollection aColl = refEnt.AttributeCollection;
            foreach (ObjectId oId in aColl)
            {
                AttributeReference attRef = tr.GetObject(oId, OpenMode.ForWrite) as AttributeReference;
                // When tags repeat, the first reference in collection order is kept and later ones
                // are skipped.
                if(!d.ContainsKey(attRef.Tag))
                    d.Add(attRef.Tag, attRef);
            }
            return d;
        }

		/// <summary>
		/// 属性替换成文本
		/// </summary>
		public static DBText AttToDBText(Database db, Transaction tr, BlockTable bt, BlockTableRecord btr, RegAppTable rat, AttributeReference att, double dL)
		{
			// Example: attLength 50, dL 40 and width factor 1 give 1 × 40/50 = 0.8, which shrinks
			// the text horizontally to fit; text already within dL is left unchanged.
			DBText dbText = AttToDBText(db, tr, bt, btr, rat, att);
			double attLength = GetDBTextAttL(dbText);
			if (attLength > dL)
			{
				dbText.WidthFactor = dbText.WidthFactor * (dL / attLength);
			}
			return dbText;
		}

		/// <summary>
		/// 根据文本或属性引用获取长度
		/// </summary>
		public static double GetDBTextAttL(Entity txtOrAtt)
		{
			// Width is measured through the COM object, whose GetBoundingBox returns world-aligned
			// extents as two double arrays.
			Autodesk.AutoCAD.Interop.Common.AcadEntity acadEnt = txtOrAtt.AcadObject as Autodesk.AutoCAD.Interop.Common.AcadEntity;
			double[] minP, maxP;
			object minO = null, maxO = null;
			if (acadEnt is Autodesk.AutoCAD.Interop.Common.AcadAttributeReference)
			{
				Autodesk.AutoCAD.Interop.Common.AcadAttributeReference acadEnt1 = acadEnt as Autodesk.AutoCAD.Interop.Common.AcadAttributeReference;
				// Empty text has no extents, so 0 is returned before the bounding box is
				// requested.
				if (acadEnt1.TextString.Equals(""))
					return 0;
				double rotation = acadEnt1.Rotation;
				// Rotation is zeroed while measuring and restored afterwards, so the box width
				// equals the text's own length; at 90 degrees the box would otherwise report the
				// text height as its width.
				if (rotation != 0)
					acadEnt1.Rotation = 0;
				acadEnt1.GetBoundingBox(out minO, out maxO);
				acadEnt1.Rotation = rotation;
			}
			else if (acadEnt is Autodesk.AutoCAD.Interop.Common.AcadText)
			{
				Autodesk.AutoCAD.Interop.Common.AcadText acadEnt1 = acadEnt as Autodesk.AutoCAD.Interop.Common.AcadText;
				if (acadEnt1.TextString.Equals(""))
					return 0;
				double rotation = acadEnt1.Rotation;
				if (rotation != 0)
					acadEnt1.Rotation = 0;
				acadEnt1.GetBoundingBox(out minO, out maxO);
				acadEnt1.Rotation = rotation;
			}
			else
			{
				// Any other entity type reports double.MaxValue.
				return double.MaxValue;
			}

			minP = (double[])minO;
			maxP = (double[])maxO;
			// The X extent is the text length because the rotation was zero during measurement.
			double deltaX = maxP[0] - minP[0];
			return deltaX;
		}

		

		/// <summary>
		/// 属性转化成文本
		/// </summary>
		public static DBText AttToDBText(Database db, Transaction tr, BlockTable bt, BlockTableRecord btr, RegAppTable rat, AttributeReference att)
		{
			string attStr = att.TextString;
			// The new text copies the attribute's position, colour, height, rotation, alignment
			// and layer, and is added to btr.
			DBText dbText = CADEntAdd.AddTextErayReObj(tr, btr, att.Position, attStr, att.Color, att.Height, att.Rotation, att.HorizontalMode, att.AlignmentPoint, att.Layer);
			dbText.TextStyleId = att.TextStyleId;
            // The attribute's tag is written to the text as XData with an empty value, which
            // records the tag the text came from.
            CADXData.SetXDataEasy(db, tr, rat, dbText, att.Tag, "");
			dbText.WidthFactor = att.WidthFactor;
			dbText.HorizontalMode = att.HorizontalMode;
			// AlignmentPoint is copied only for modes other than Left and Fit.
			if (dbText.HorizontalMode != TextHorizontalMode.TextLeft && dbText.HorizontalMode != TextHorizontalMode.TextFit)
			{
				dbText.AlignmentPoint = att.AlignmentPoint;
			}
			// The attribute is hidden rather than erased, so it keeps its value while the text
			// shows in its place.
			att.Invisible = true;
			return dbText;
		}

		/// <summary>
		/// 获取属性定义字典
		/// </summary>
		public static Dictionary<string, AttributeDefinition> GetAttDefDic(Transaction tr, BlockReference refEnt)
		{
			Dictionary<string, AttributeDefinition> d = new Dictionary<string, AttributeDefinition>();

			// Definitions are read from the block table record, not the reference; Add throws on a
			// duplicate tag.
			BlockTableRecord btr = tr.GetObject(refEnt.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
			foreach (ObjectId oId in btr)
			{
				DBObject dbObj = tr.GetObject(oId, OpenMode.ForRead);
				if (dbObj is AttributeDefinition)
				{
					AttributeDefinition attDef = dbObj as AttributeDefinition;
					d.Add(attDef.Tag, attDef);
				}
			}
			return d;
		}

		/// <summary>
		/// 属性的提示做键值
		/// </summary>
		public static Dictionary<string, string> GetAttPromptDic(Transaction tr, BlockReference refEnt)
		{
            // Each prompt maps to the value of the reference attribute with the same tag. For a
            // repeated prompt the first definition wins, and a tag missing on the reference makes
            // the indexer throw KeyNotFoundException.
            Dictionary<string, string> d = new Dictionary<string, string>();

            //获取构件的属性值
            Dictionary<string, string> attDic= GetAttValue(tr, refEnt);

            //构件引用实体
            BlockTableRecord btr = tr.GetObject(refEnt.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
			foreach (ObjectId oId in btr)
			{
				DBObject dbObj = tr.GetObject(oId, OpenMode.ForRead);
				if (dbObj is AttributeDefinition)
				{
					AttributeDefinition attDef = dbObj as AttributeDefinition;
					if (!d.ContainsKey(attDef.Prompt))
					{
						d.Add(attDef.Prompt, attDic[attDef.Tag]);
					}
				}
			}
			return d;
		}

		/// <summary>
		/// 属性的提示做键值
		/// </summary>
		public static Dictionary<string, AttributeReference> GetAttPromptDicRef(Transaction tr, BlockReference refEnt)
		{
			// Uses the same mapping as GetAttPromptDic, but returns the write-opened references
			// from GetAttDic, which SetAttValueByPrompt edits directly.
			Dictionary<string, AttributeReference> d = new Dictionary<string, AttributeReference>();

            //获取构件的属性值
            Dictionary<string, AttributeReference> attDic = GetAttDic(tr, refEnt);

            //构件引用实体
            BlockTableRecord btr = tr.GetObject(refEnt.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
            foreach (ObjectId oId in btr)
            {
                DBObject dbObj = tr.GetObject(oId, OpenMode.ForRead);
                if (dbObj is AttributeDefinition)
                {
                    AttributeDefinition attDef = dbObj as AttributeDefinition;
                    if (!d.ContainsKey(attDef.Prompt))
                    {
                        d.Add(attDef.Prompt, attDic[attDef.Tag]);
                    }
                }
            }
            return d;
        }
	}
}
