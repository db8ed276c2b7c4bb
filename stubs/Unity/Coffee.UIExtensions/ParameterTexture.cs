// Stand-in for Coffee.UIExtensions.ParameterTexture (UIEffect package), for running without Unity.
namespace Coffee.UIExtensions
{
    public class ParameterTexture { }
}
