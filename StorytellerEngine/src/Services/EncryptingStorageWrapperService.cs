/*
 * Wraps another IStorageService so that file contents are encrypted with AES in CBC mode on save
 * and decrypted on load. Listing, existence checks and removal pass straight through to the inner
 * storage. SaveFile writes the 16-byte IV ahead of the ciphertext, and LoadFile reads it back from
 * the same place.
 */
using System.Security.Cryptography;
using System.Text;

namespace StorytellerEngine.Services;

/// <summary>
/// Stores files encrypted (AES, a fresh IV in front of each file) in another storage.
/// </summary>
public class EncryptingStorageWrapperService : IStorageService
{
    /// <summary>
    /// SHA-256 yields 32 bytes, so AES runs with a 256-bit key, the same one for every file.
    /// </summary>
    private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("StorytellerEngine save games"));

    private readonly IStorageService inner;

    public EncryptingStorageWrapperService(IStorageService inner)
    {
        this.inner = inner;
    }

    public string[] GetFiles(string pattern) => inner.GetFiles(pattern);

    public bool Exists(string filename) => inner.Exists(filename);

    public void RemoveFile(string filename) => inner.RemoveFile(filename);

    public void SaveFile(string filename, byte[] data)
    {
        using var aes = Aes.Create();
        aes.Key = Key;
        // Aes.Create picks a random IV for each instance, so saving the same data twice gives
        // different bytes.
        inner.SaveFile(filename, aes.IV.Concat(aes.EncryptCbc(data, aes.IV)).ToArray());
    }

    public byte[] LoadFile(string filename)
    {
        var data = inner.LoadFile(filename);
        using var aes = Aes.Create();
        aes.Key = Key;
        // The first 16 bytes are the IV and the rest is the ciphertext; data shorter than 16 bytes
        // makes AsSpan throw.
        return aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16));
    }
}
