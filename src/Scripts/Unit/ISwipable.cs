public interface ISwipable
{
    void TouchSwipe(int gestureId);
}
