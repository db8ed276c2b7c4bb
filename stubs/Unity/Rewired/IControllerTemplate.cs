// Stand-in for Rewired's controller template interfaces (Rewired input package), for running without Unity.
namespace Rewired
{
    public interface IControllerTemplate { }
    public interface IControllerTemplateAxis { }
}
