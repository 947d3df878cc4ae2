/*
 * Delegate type taking any number of object arguments and returning one object.
 */
using System.Runtime.Remoting.Contexts;

namespace PELRADOR.Common.DAL
{
    public delegate object AsyncWorkCallback(params object[] args);

}
