/*
 * Shared enums for component, display, draw-line and model kinds, plus IDynamicScreen, whose
 * implementers redo their canvas layout for a given scale factor.
 */
namespace Bim
{
    public enum ComponentType
    {
        UniversComponent = 0,
        StandardComponent = 1,
    }

    public enum DisplayStatusEnum
    {
        COMPONENT = 0,
        MODEL = 1,
        MODELGROUP = 2,
    }

    public enum DrawlineStyleEnum
    {
        scaleLine = 0,
        slopeLine = 1,
        ratioLine = 2,
        altitudeLine = 3,
        cricleLine = 4,
        offsetLine = 5,
        positionPot = 6,
    }

    public interface IDynamicScreen
    {
        void UpdateCanvasLayout(float scaleFator);
    }

    public enum ModelType
    {
        BUILD = 0,
        POINTBUILD = 1,
        LINEARITY = 2,
    }
}
