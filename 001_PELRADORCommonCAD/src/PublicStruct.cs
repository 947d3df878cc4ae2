using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace PELRADOR.Common.CAD
{
    public delegate void DelegateJigPublic(Transaction tr, WorldDraw draw, Point3d ptFrom, Point3d ptTo);

    public delegate void DelegateJigPublicAddDel(Transaction tr, WorldDraw draw, Point3d ptFrom, Point3d ptTo);

    public delegate void DelegateJigPublicBtBtr(Transaction tr, BlockTable bt, BlockTableRecord btr, WorldDraw draw, Point3d ptFrom, Point3d ptTo);

}
