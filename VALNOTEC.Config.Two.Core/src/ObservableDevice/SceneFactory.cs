/*
 * Wraps a domain scene in a SmartHomeSceneObservable; each call builds a new wrapper, so repeated
 * calls give distinct objects.
 */
using Application.Core.Tcl.Domain.Scenes;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice
{
    public static class SceneFactory
    {
        public static SmartHomeSceneObservable Get(IScene scene)
        {
            return new SmartHomeSceneObservable(scene);
        }
    }
}
