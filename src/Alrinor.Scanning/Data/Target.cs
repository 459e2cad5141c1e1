using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A target to be scanned: its identification, type and how high it stands over the point.
    /// </summary>
    [DataContract]
    public class Target
    {
        public Target(string id, string typeName, TargetFitType fitType, double diameter)
            : this(id, typeName, fitType, diameter, 0.0, 0.0)
        {
        }

        public Target(string id, string typeName, TargetFitType fitType, double diameter, double height, double offset)
        {
            this.Id = id;
            this.TypeName = typeName;
            this.FitType = fitType;
            this.Diameter = diameter;
            this.Height = height;
            this.Offset = offset;
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string TypeName { get; private set; }

        [DataMember]
        public TargetFitType FitType { get; private set; }

        /// <summary>
        /// Diameter of the target in meters.
        /// </summary>
        [DataMember]
        public double Diameter { get; private set; }

        /// <summary>
        /// Height of the target over the point in meters.
        /// </summary>
        [DataMember]
        public double Height { get; set; }

        /// <summary>
        /// Offset in meters between the target's mount and its centre.
        /// </summary>
        [DataMember]
        public double Offset { get; private set; }

        /// <summary>
        /// Height of the target centre over the point: the height plus the offset.
        /// </summary>
        public double TotalHeight
        {
            get { return this.Height + this.Offset; }
        }

        /// <summary>
        /// Turns the identification of a built-in target type into its type name; any other
        /// identification is returned as it is.
        /// </summary>
        public static string ConvertStandardIdentificationToStandardType(string identification)
        {
            Guid id;
            if (Guid.TryParse(identification, out id))
            {
                var targetType = new[] { TargetType.BlackWhite, TargetType.BWTarget4Inch, TargetType.Sphere, TargetType.Sphere100 }.FirstOrDefault(t => t.Id == id);
                if (targetType != null)
                {
                    return targetType.Name;
                }
            }

            return identification;
        }
    }
}
