public interface IPoolable
{
    void OnCreated();
    void OnPooled();
    void OnUnpooled();
}
