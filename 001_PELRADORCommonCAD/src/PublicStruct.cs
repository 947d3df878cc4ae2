/*
 * Declares the callback signatures used across the CAD helpers. The first three are the preview
 * callbacks the drag jigs call from WorldDraw: each receives the transaction, the draw context,
 * the previously sampled point and the current point, and the third also receives the block
 * tables. The other delegates describe database, entity and selection callbacks by signature only.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// JigDelegatePublic calls this with ptBase, which it overwrites with the previous sample, not
    /// a fixed anchor.
    /// </summary>
    public delegate void DelegateJigPublic(Transaction tr, WorldDraw draw, Point3d ptFrom, Point3d ptTo);

    /// <summary>
    /// This has the same parameter list as DelegateJigPublic but is a separate type, so a variable
    /// of one type cannot be assigned from the other.
    /// </summary>
    public delegate void DelegateJigPublicAddDel(Transaction tr, WorldDraw draw, Point3d ptFrom, Point3d ptTo);

    /// <summary>
    /// JigDelegatePublicBtBtr passes its bt and btr fields through unchanged before the draw
    /// context.
    /// </summary>
    public delegate void DelegateJigPublicBtBtr(Transaction tr, BlockTable bt, BlockTableRecord btr, WorldDraw draw, Point3d ptFrom, Point3d ptTo);

    public delegate void DelegateJig(Entity ent, Point3d ptTo, List<object> lstObj);

    public delegate void DelegateSet(Database db, Transaction tr, BlockTable bt, BlockTableRecord btr);

    public delegate void DelegateSetForDb(Database db);

    public delegate string DelegateSetReStr(Database db, Transaction tr, BlockTable bt, BlockTableRecord btr, RegAppTable rat);

    /// <summary>
    /// The result comes back through the ref object, so the caller must cast it.
    /// </summary>
    public delegate void DelegateGet(Database db, Transaction tr, BlockTable bt, BlockTableRecord btr, ref object rtn);

    public delegate void DelegateSetDoubleChick(Transaction tr, Entity ent, string appName, string xData);

    public delegate void DelegateSetDouChick(Transaction tr, RegAppTable rat, Entity ent);

    public delegate bool DelegateGetIsCanShowFrm(ObjectId[] ids);

}
