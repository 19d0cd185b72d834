using UnityEngine;

using JsonFx.Json;
using ICSharpCode.SharpZipLib.GZip;
using BraviVik.SAM;

namespace BraviVik
{
}
