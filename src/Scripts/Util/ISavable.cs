public interface ISavable
{
    string Key { get; set; }
    void Load();
    void Save();
}
