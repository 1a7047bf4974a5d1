/*
 * Empty base type of the models; TargetDownloadingViewModel receives its model as this type.
 */
namespace WebGate.Model
{
    class ModelBase
    {
    }
}
