// Stand-in for DigitalOpus.MB.Core.ShaderTextureProperty (Mesh Baker package), for running without Unity.
namespace DigitalOpus.MB.Core
{
    public class ShaderTextureProperty { }
}
