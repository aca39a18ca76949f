public interface IGlobal
{
    bool Inited { get; set; }
}
