namespace renrivel
{
    /// <summary>
    /// Called once a load operation has finished, with that operation.
    /// </summary>
    public delegate void LoadingOperationFinish(NBAssetBundleLoadOperation op);
}
