/*
 * Wraps AutoCAD Editor selection calls so a caller can get the ids of objects that match a DXF
 * filter in one call. Each method builds a TypedValue list, wraps it in a SelectionFilter and runs
 * one selection mode: the whole drawing, a crossing window, a plain window or a fence. It returns
 * true with the ids only when the prompt status is OK. On any other status the out array is set to
 * null and false is returned, so callers must test the result before using the array. The methods
 * are static, share no state and need no call order; they differ only in filter contents and
 * selection mode.
 */
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// AutoCAD SelectionSet helpers
    /// </summary>
    public class CADSSet
    {
        /// <summary>
        /// Group code 1001 matches entities that carry extended data registered under appName, so
        /// entities with xdata for other applications, or with no xdata, are skipped. SelectAll
        /// searches the whole drawing rather than the current view.
        /// </summary>
        public static bool TryGetSSetByAppName(Editor ed, string appName, out ObjectId[] entIds)
        {
            //选择指定应用程序名的对象
            TypedValue[] tvs = { new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName) };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            // SelectAll needs no user input. When nothing passes the filter, the status is not OK,
            // so that case lands in the false branch instead of producing an empty array.
            PromptSelectionResult psr = ed.SelectAll(selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                // Null rather than an empty array, because the out parameter must be assigned on
                // every path; a caller that ignores the returned bool and dereferences entIds will
                // get a NullReferenceException.
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Group code 2 holds the block name of block references. String filter values are matched
        /// as AutoCAD wildcard patterns, so characters such as * or ? in blockName widen the match
        /// beyond one exact name.
        /// </summary>
        public static bool TryGetSSetByBlockName(Editor ed, string blockName, out ObjectId[] entIds)
        {
            //选择指定名称的块
            TypedValue[] tvs = { new TypedValue((int)DxfCode.BlockName, blockName) };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectAll(selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// The &lt;or ... or&gt; pair makes a reference match when its name fits either blockName1
        /// or blockName2. Without the operators, the two group-2 tests would be AND-ed, and only a
        /// name fitting both patterns would pass. AutoCAD reads the operator strings without regard
        /// to case, so this lower-case form behaves like the "&lt;OR" used elsewhere.
        /// </summary>
        public static bool TryGetSSetByBlockName(Editor ed, string blockName1, string blockName2, out ObjectId[] entIds)
        {
            //选择指定名称的块
            TypedValue[] tvs =
            {
                new TypedValue((int) DxfCode.Operator, "<or"),
                new TypedValue((int) DxfCode.BlockName, blockName1),
                new TypedValue((int) DxfCode.BlockName, blockName2),
                new TypedValue((int) DxfCode.Operator, "or>")
            };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectAll(selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Group code 0 is the DXF entity type name, for example "LWPOLYLINE" or "INSERT", not the
        /// .NET class name. Because the value is a wildcard pattern, a comma list such as
        /// "LINE,ARC" also selects either type in one test.
        /// </summary>
        public static bool TryGetSSetByType(Editor ed, string entType, out ObjectId[] entIds)
        {
            //选择指定类型的对象
            TypedValue[] tvs = { new TypedValue((int)DxfCode.Start, entType) };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectAll(selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Adjacent filter items with no operator between them are AND-ed, so an object must be of
        /// entType and on layerName. The crossing window then adds objects that lie inside the
        /// rectangle or touch its edge.
        /// </summary>
        public static bool TryGetSSetByCWType(Editor ed, Point3d ptLU, Point3d ptRD, string layerName, string entType,
            out ObjectId[] entIds)
        {
            //选择矩形框范围内指定图层和类型的对象
            TypedValue[] tvs = {
                new TypedValue((int) DxfCode.Start, entType),
                new TypedValue((int) DxfCode.LayerName, layerName)
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            // SelectCrossingWindow works on what is shown in the current view, so the rectangle
            // should lie within the visible area. Objects that are off screen are not found, even
            // if their coordinates fall inside the given corners.
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Same crossing-window search with only the type test. For example, entType "TEXT" returns
        /// every TEXT entity that touches the rectangle, whatever its layer.
        /// </summary>
        public static bool TryGetSSetByCWType(Editor ed, Point3d ptLU, Point3d ptRD, 
            string entType, out ObjectId[] entIds)
        {
            //选择矩形框范围内指定类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.Start, entType)
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// The OR group accepts any of three type names. For example, with "LINE", "ARC" and
        /// "CIRCLE", a circle crossing the window is returned and a polyline crossing it is not.
        /// </summary>
        public static bool TryGetSSetByCWType(Editor ed, Point3d ptLU, Point3d ptRD,
            string entType1, string entType2, string entType3, out ObjectId[] entIds)
        {
            //选择矩形框范围内指定类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.Operator, "<OR"),
                                   new TypedValue((int)DxfCode.Start, entType1),
                                   new TypedValue((int)DxfCode.Start, entType2),
                                   new TypedValue((int)DxfCode.Start, entType3),
                                   new TypedValue((int)DxfCode.Operator, "OR>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Four-way version of the OR group above. Each entType value is still a wildcard pattern,
        /// so one argument can itself cover several types.
        /// </summary>
        public static bool TryGetSSetByCWType(Editor ed, Point3d ptLU, Point3d ptRD,
            string entType1, string entType2, string entType3, string entType4, out ObjectId[] entIds)
        {
            //选择矩形框范围内指定类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.Operator, "<OR"),
                                   new TypedValue((int)DxfCode.Start, entType1),
                                   new TypedValue((int)DxfCode.Start, entType2),
                                   new TypedValue((int)DxfCode.Start, entType3),
                                   new TypedValue((int)DxfCode.Start, entType4),
                                   new TypedValue((int)DxfCode.Operator, "OR>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// The empty filter list adds no conditions, so every object the crossing window reaches is
        /// returned. The view limits noted for SelectCrossingWindow still apply.
        /// </summary>
        public static bool TryGetSSetByCWType(Editor ed, Point3d ptLU, Point3d ptRD,
            out ObjectId[] entIds)
        {
            //选择矩形框范围内的所有对象
            TypedValue[] tvs = { };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Two conditions with no operator, so they are AND-ed: the object needs xdata under
        /// appName and must sit on layerName, and it must also touch the window. An object with the
        /// right xdata on another layer is left out.
        /// </summary>
        public static bool TryGetSSetByCWAppName(Editor ed, Point3d ptLU, Point3d ptRD,
            string layerName, string appName, out ObjectId[] entIds)
        {
            //选择应用程序名和图层名均指定的对象
            TypedValue[] tvs = {
                new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName),
                    new TypedValue((int)DxfCode.LayerName, layerName)
            };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Group code 8 is the layer name, matched as a wildcard pattern across the whole drawing.
        /// For example, "WALL*" would select objects on any layer whose name starts with WALL.
        /// </summary>
        public static bool TryGetSSetByLayer(Editor ed, string layerName, out ObjectId[] entIds)
        {
            //选择指定图层名的对象
            TypedValue[] tvs = { new TypedValue((int)DxfCode.LayerName, layerName) };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectAll(selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Crossing-window search on the application name alone, so the layer and the type do not
        /// matter.
        /// </summary>
        public static bool TryGetSSetByCWAppName(Editor ed, Point3d ptLU, Point3d ptRD, string appName,
            out ObjectId[] entIds)
        {
            //选择矩形框范围内指定应用程序名的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName),
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// All four tests sit inside a single OR group, so the pairing of the parameters has no
        /// effect. With appName1 "A" and entType1 "CIRCLE", a circle with no xdata matches, and so
        /// does a line that carries A xdata. Only objects meeting none of the four tests are
        /// dropped.
        /// </summary>
        public static bool TryGetSSetByCWTypeAppName(
            Editor ed, Point3d ptLU, Point3d ptRD, 
            string entType1, string entType2,
            string appName1, string appName2,
            out ObjectId[] entIds)
        {
            //选择矩形框范围内指定应用程序名或类型的对象
            TypedValue[] tvs = {
                new TypedValue((int)DxfCode.Operator, "<OR"),
                new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName1),
                new TypedValue((int)DxfCode.Start, entType1),
                new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName2),
                new TypedValue((int)DxfCode.Start, entType2),
                new TypedValue((int)DxfCode.Operator, "OR>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// SelectWindow, unlike the crossing variants, keeps only objects that lie wholly inside
        /// the rectangle. A line that sticks out past one edge is not returned, even when it
        /// carries appName xdata.
        /// </summary>
        public static bool TryGetSSetByWinDowAppName(Editor ed, Point3d ptLU, Point3d ptRD, string appName,
            out ObjectId[] entIds)
        {
            //选择窗口范围内指定应用程序名的对象
            TypedValue[] tvs = {
                new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName),
                    };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Window selection with an empty filter returns every object fully enclosed by the two
        /// corners and visible in the current view.
        /// </summary>
        public static bool TryGetSSetByWinDow(Editor ed, Point3d ptLU, Point3d ptRD,out ObjectId[] entIds)
        {
            //选择窗口范围内的所有对象
            TypedValue[] tvs = {};
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Crossing-window search on block name. As with the other string tests, blockName is a
        /// wildcard pattern.
        /// </summary>
        public static bool TryGetSSetByCWBlockName(Editor ed, Point3d ptLU, Point3d ptRD, string blockName,
            out ObjectId[] entIds)
        {
            //选择矩形框范围内指定名称的图块
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.BlockName, blockName)
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Uses the overload of SelectCrossingWindow that takes no filter, so everything the window
        /// reaches is returned.
        /// </summary>
        public static bool TryGetSSetByCW(Editor ed, Point3d ptLU, Point3d ptRD, out ObjectId[] entIds)
        {
            //选择矩形框范围内的所有对象
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// The &lt;not ... not&gt; block takes exactly one operand and inverts it. Objects with no
        /// xdata at all therefore match, along with objects whose xdata belongs to other
        /// applications; only those carrying appName xdata are excluded.
        /// </summary>
        public static bool TryGetSSetByCWNoAppName(Editor ed, Point3d ptLU, Point3d ptRD, 
            string appName, out ObjectId[] entIds)
        {
            //选择矩形框范围内不是指定程序名的对象
            TypedValue[] tvs = {
                                   new TypedValue((int) DxfCode.Operator, "<not"),
                                   new TypedValue((int) DxfCode.ExtendedDataRegAppName, appName),
                                   new TypedValue((int) DxfCode.Operator, "not>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLU, ptRD, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// A fence is an open line of one or more segments. Objects it crosses are selected if they
        /// also pass the AND-ed type and layer tests.
        /// </summary>
        public static bool TryGetSSetByFence(Editor ed, Point3d pt1, Point3d pt2, string layerName,
            string entType, out ObjectId[] entIds)
        {
            //选择栏选线经过的指定图层和类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.Start, entType),
                                   new TypedValue((int)DxfCode.LayerName, layerName)
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            // Two points give exactly one fence segment, from pt1 to pt2. Fence selection, like
            // window selection, works on what is visible in the current view.
            Point3dCollection pointColl = new Point3dCollection();
            pointColl.Add(pt1);
            pointColl.Add(pt2);
            PromptSelectionResult psr = ed.SelectFence(pointColl, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Single-segment fence with only the type test, so objects of entType on any layer are
        /// returned.
        /// </summary>
        public static bool TryGetSSetByFence(Editor ed, Point3d pt1, Point3d pt2, string entType, out ObjectId[] entIds)
        {
            //选择栏选线经过的指定类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.Start, entType)
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            Point3dCollection pointColl = new Point3dCollection();
            pointColl.Add(pt1);
            pointColl.Add(pt2);
            PromptSelectionResult psr = ed.SelectFence(pointColl, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// The caller supplies the point collection, and its points in order form consecutive fence
        /// segments. For example, three points give an L-shaped or V-shaped fence of two segments.
        /// </summary>
        public static bool TryGetSSetByFence(Editor ed, Point3dCollection pointColl,
            string layerName, string entType, out ObjectId[] entIds)
        {
            //选择栏选线经过的指定图层和类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.Start, entType),
                                   new TypedValue((int)DxfCode.LayerName, layerName)
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectFence(pointColl, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Fence over a caller-supplied collection with only the application-name test. It builds
        /// the same filter as TryGetSSetByFenceByAppName.
        /// </summary>
        public static bool TryGetSSetByFence(Editor ed, Point3dCollection pointColl,
            string appName, out ObjectId[] entIds)
        {
            //选择栏选线经过的指定应用程序名的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName)
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectFence(pointColl, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Fence over a caller-supplied collection with a three-way type OR group. An object
        /// crossed by any segment is kept when its type fits any of the three names.
        /// </summary>
        public static bool TryGetSSetByFenceBy3Type(Editor ed, Point3dCollection pointColl, 
            string entType1, string entType2, string entType3, out ObjectId[] entIds)
        {
            //选择栏选线经过的指定类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.Operator, "<OR"),
                                   new TypedValue((int)DxfCode.Start, entType1),
                                   new TypedValue((int)DxfCode.Start, entType2),
                                   new TypedValue((int)DxfCode.Start, entType3),
                                   new TypedValue((int)DxfCode.Operator, "OR>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectFence(pointColl, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Same filter and the same fence call as the TryGetSSetByFence overload that takes a
        /// collection and an appName, so either can be used.
        /// </summary>
        public static bool TryGetSSetByFenceByAppName(Editor ed, Point3dCollection pointColl,
            string appName, out ObjectId[] entIds)
        {
            //选择栏选线经过的指定应用程序名的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName)
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectFence(pointColl, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Builds a one-segment fence from pt1 and pt2 and filters on appName. Despite the missing
        /// Try prefix, it returns true with ids on OK and false with null otherwise, like the rest.
        /// </summary>
        public static bool GetSSetByFenceByAppName(Editor ed, Point3d pt1, Point3d pt2, 
            string appName, out ObjectId[] entIds)
        {
            //选择栏选线经过的指定应用程序名的对象
            TypedValue[] tvs = {
                                   new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName)
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            Point3dCollection point3DCollection = new Point3dCollection();
            point3DCollection.Add(pt1);
            point3DCollection.Add(pt2);
            PromptSelectionResult psr = ed.SelectFence(point3DCollection, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// The layer test sits outside the OR group, so the result is layerName AND (strType1 OR
        /// strType2). For example, with layer "0", "LINE" and "ARC", an arc on layer 0 matches,
        /// while a line on another layer and a circle on layer 0 do not.
        /// </summary>
        public static bool TryGetSSetByType(Editor ed, string layerName, 
            string strType1, string strType2, out ObjectId[] entIds)
        {
            //选择指定图层上指定类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int) DxfCode.LayerName, layerName),
                                   new TypedValue((int) DxfCode.Operator, "<OR"),
                                   new TypedValue((int) DxfCode.Start, strType1),
                                   new TypedValue((int) DxfCode.Start, strType2),
                                   new TypedValue((int) DxfCode.Operator, "OR>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectAll(selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Two OR groups one after the other are AND-ed together: (layerName1 OR layerName2) AND
        /// (any of three types). With layers "A" and "B" and types LINE, ARC and CIRCLE, a circle
        /// on B matches, but TEXT on A and a line on layer C do not.
        /// </summary>
        public static bool TryGetSSetByType(Editor ed, string layerName1, string layerName2,
            string strType1, string strType2, string strType3, out ObjectId[] entIds)
        {
            //选择指定图层上指定类型的对象
            TypedValue[] tvs = {
                new TypedValue((int) DxfCode.Operator, "<OR"),
                new TypedValue((int) DxfCode.LayerName, layerName1),
                new TypedValue((int) DxfCode.LayerName, layerName2),
                new TypedValue((int) DxfCode.Operator, "OR>"),
                                   new TypedValue((int) DxfCode.Operator, "<OR"),
                                   new TypedValue((int) DxfCode.Start, strType1),
                                   new TypedValue((int) DxfCode.Start, strType2),
                new TypedValue((int) DxfCode.Start, strType3),
                                   new TypedValue((int) DxfCode.Operator, "OR>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectAll(selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Builds exactly the same filter as the TryGetSSetByType overload taking one layer and two
        /// types, and also searches the whole drawing, so results are the same.
        /// </summary>
        public static bool GetSSetByType(Editor ed, string layerName,
            string strType1, string strType2, out ObjectId[] entIds)
        {
            //选择指定图层上指定类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int) DxfCode.LayerName, layerName),
                                   new TypedValue((int) DxfCode.Operator, "<OR"),
                                   new TypedValue((int) DxfCode.Start, strType1),
                                   new TypedValue((int) DxfCode.Start, strType2),
                                   new TypedValue((int) DxfCode.Operator, "OR>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectAll(selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Whole-drawing search whose only test is an OR of two type names, so the layer does not
        /// matter.
        /// </summary>
        public static bool GetSSetByType(Editor ed, string strType1, string strType2, out ObjectId[] entIds)
        {
            //选择指定类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int) DxfCode.Operator, "<OR"),
                                   new TypedValue((int) DxfCode.Start, strType1),
                                   new TypedValue((int) DxfCode.Start, strType2),
                                   new TypedValue((int) DxfCode.Operator, "OR>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectAll(selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Whole-drawing search with an OR of three type names. An object passes when its type fits
        /// any one of them.
        /// </summary>
        public static bool GetSSetBy3Type(Editor ed, 
            string strType1, string strType2, string strType3, out ObjectId[] entIds)
        {
            //选择指定类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int) DxfCode.Operator, "<OR"),
                                   new TypedValue((int) DxfCode.Start, strType1),
                                   new TypedValue((int) DxfCode.Start, strType2),
                                   new TypedValue((int) DxfCode.Start, strType3),
                                   new TypedValue((int) DxfCode.Operator, "OR>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectAll(selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }

        /// <summary>
        /// Here the corners are named ptLD and ptRU, lower-left and upper-right by name. They are
        /// passed straight to SelectCrossingWindow as the two opposite corners, just as ptLU and
        /// ptRD are in the other overloads.
        /// </summary>
        public static bool GetSSetByCWType(Editor ed, Point3d ptLD, Point3d ptRU,
            string strType1, string strType2, out ObjectId[] entIds)
        {
            //选择矩形框范围内指定类型的对象
            TypedValue[] tvs = {
                                   new TypedValue((int) DxfCode.Operator, "<OR"),
                                   new TypedValue((int) DxfCode.Start, strType1),
                                   new TypedValue((int) DxfCode.Start, strType2),
                                   new TypedValue((int) DxfCode.Operator, "OR>")
                               };
            SelectionFilter selectionFilter = new SelectionFilter(tvs);
            PromptSelectionResult psr = ed.SelectCrossingWindow(ptLD, ptRU, selectionFilter);
            if (psr.Status == PromptStatus.OK)
            {
                entIds = psr.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }
    }
}
