using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A kind of target: its fit model, size, offset and default height.
    /// </summary>
    [DataContract]
    public class TargetType
    {
        public static readonly TargetType BlackWhite = new TargetType(new Guid("3c1f0a52-6d1e-4b8a-9a43-1b7e0c9a6001"), "BlackWhite", TargetClass.BuiltIn, 0.0, 0.0, TargetFitType.HDS6100, TargetFitType.HDS6100.GetDefaultDiameter());

        public static readonly TargetType BWTarget4Inch = new TargetType(new Guid("3c1f0a52-6d1e-4b8a-9a43-1b7e0c9a6002"), "BWTarget4Inch", TargetClass.BuiltIn, 0.0, 0.0, TargetFitType.HDS6100_6th_Gen, TargetFitType.BlackWhite4.GetDefaultDiameter());

        public static readonly TargetType Sphere = new TargetType(new Guid("3c1f0a52-6d1e-4b8a-9a43-1b7e0c9a6003"), "Sphere", TargetClass.BuiltIn, 0.0, 0.0, TargetFitType.Sphere, TargetFitType.Sphere.GetDefaultDiameter());

        public static readonly TargetType Sphere100 = new TargetType(new Guid("3c1f0a52-6d1e-4b8a-9a43-1b7e0c9a6004"), "Sphere100", TargetClass.BuiltIn, 0.0, 0.0, TargetFitType.Spherical100, TargetFitType.Spherical100.GetDefaultDiameter());

        /// <summary>
        /// The built-in target types offered for each scanner type.
        /// </summary>
        public static readonly IDictionary<ScannerType, IEnumerable<TargetType>> FactoryDefaults =
            Enum.GetValues(typeof(ScannerType)).Cast<ScannerType>().Distinct()
                .ToDictionary(t => t, t => (IEnumerable<TargetType>)new[] { BlackWhite, BWTarget4Inch, Sphere, Sphere100 });

        public TargetType(string name, double defaultHeight, double targetOffset, TargetFitType fitType, double diameter)
            : this(Guid.NewGuid(), name, TargetClass.User, defaultHeight, targetOffset, fitType, diameter)
        {
        }

        private TargetType(Guid id, string name, TargetClass targetClass, double defaultHeight, double targetOffset, TargetFitType fitType, double diameter)
        {
            this.Id = id;
            this.Name = name;
            this.Class = targetClass;
            this.DefaultHeight = defaultHeight;
            this.TargetOffset = targetOffset;
            this.FitType = fitType;
            this.Diameter = diameter;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public TargetClass Class { get; private set; }

        /// <summary>
        /// Height of the target over the point in meters; 0 when the user enters it.
        /// </summary>
        [DataMember]
        public double DefaultHeight { get; set; }

        /// <summary>
        /// Offset in meters between the target's mount and its centre.
        /// </summary>
        [DataMember]
        public double TargetOffset { get; set; }

        [DataMember]
        public TargetFitType FitType { get; set; }

        /// <summary>
        /// Diameter of the target in meters.
        /// </summary>
        [DataMember]
        public double Diameter { get; set; }

        /// <summary>
        /// Gets the identifier of the built-in target type fitted with the given model.
        /// </summary>
        public static Guid TargetFitTypeToTargetId(TargetFitType fitType)
        {
            var targetType = new[] { BlackWhite, BWTarget4Inch, Sphere, Sphere100 }.FirstOrDefault(t => t.FitType == fitType);
            return targetType != null ? targetType.Id : Guid.Empty;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
