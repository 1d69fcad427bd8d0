using Core;
using QuavaRix.Blueprint;
using UnityEngine;
