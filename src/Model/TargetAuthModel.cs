/*
 * Sign-in credentials that start empty rather than null, shared by the auth and WebGate view
 * models.
 */
namespace WebGate.Model
{
    class TargetAuthModel : ModelBase
    {
        public string TargetUserName { get; set; } = "";
        public string TargetPassWord { get; set; } = "";
    }
}
