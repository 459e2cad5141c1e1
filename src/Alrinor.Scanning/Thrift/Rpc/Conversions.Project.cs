/*
 * Converts scanner API projects into RPC Project objects, one at a time or as a list; the list
 * overload calls the single overload for each element.
 */
using Alrinor.Scanning.ScannerAPI.Data;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rpc.Project Convert(IProject project)
        {
            // CreationDate and Id go through the Convert overloads that match their types; the
            // other five properties are copied as they are.
            var protocolProject = new Rpc.Project()
            {
                CreationDate = Conversions.Convert(project.CreationDate),
                Creator = project.Creator,
                Description = project.Description,
                Id = Conversions.Convert(project.Id),
                Name = project.Name,
                NumberOfStations = project.NumberOfStations,
                Size = project.Size
            };
            return protocolProject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Rpc.Project> Convert(List<IProject> projects)
        {
            // A new list is filled in input order, so an empty input gives an empty list; a null
            // list makes foreach throw.
            var list = new List<Rpc.Project>();
            foreach (var project in projects)
            {
                list.Add(Convert(project));
            }
            return list;
        }
    }
}
