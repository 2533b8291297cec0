#region using declarations





using System.Security.Cryptography;

using UnityEngine;

using VELNOTIX;

#endregion

namespace SE3D
{
}
