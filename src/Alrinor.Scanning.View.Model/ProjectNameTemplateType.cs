/*
 * Project name template kinds with explicit values, so None is the zero default.
 */
namespace Alrinor.Scanning.View.Model {
    public enum ProjectNameTemplateType {
        None = 0,
        DateTime = 1,
        Custom = 2,
    }
}
