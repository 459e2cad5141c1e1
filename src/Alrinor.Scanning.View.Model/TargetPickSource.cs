namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// Defines from where a target pick was made, e.g. video, target map, scan or red laser.
    /// </summary>
    public enum TargetPickSource {
        VideoImage,
        Scan,
        TargetMap,
        RedLaser
    }
}
