/*
 * Builds lookup tables over the loaded icon sprite assets, so that icon groups can be found by tag
 * alone or by asset id plus tag. Init creates the shared instance and loads the single asset,
 * after which _InitializeData clears and refills every table. The instance property returns null
 * until Init has run. Every getter logs an error and returns null when its key is missing.
 */
using System.Collections.Generic;

namespace EmojiText.Taurus
{

    public class InlineManager
    {
        public static InlineManager _instance;

        private List<SpriteAsset> _spriteAssets = new List<SpriteAsset>();

        /// <summary>
        /// These tables index tags across all assets. A tag already present in either table is
        /// logged and skipped, so the first asset loaded keeps it.
        /// </summary>
        Dictionary<string, SpriteAsset> tagToAsset = new Dictionary<string, SpriteAsset>();
        Dictionary<string, SpriteInforGroup> tagToSIG = new Dictionary<string, SpriteInforGroup>();

        /// <summary>
        /// Holds one tag table per asset id. Assets that share an id share one table here, unlike
        /// idToAsset, which keeps only the first of them.
        /// </summary>
        Dictionary<int, Dictionary<string, SpriteInforGroup>> idTagToSIG = new Dictionary<int, Dictionary<string, SpriteInforGroup>>();
        Dictionary<int, SpriteAsset> idToAsset = new Dictionary<int, SpriteAsset>();

        private List<int> _renderIndexs = new List<int>();

        public static InlineManager instance
        {
            get
            {
                return _instance;
            }
        }

        public static void Init()
        {
            _instance = new InlineManager();
            _instance.Load();
        }

        public static void Reset()
        {

        }

        private void Load()
        {
            _spriteAssets = new List<SpriteAsset>();
            // Only this one asset is loaded, so every id and tag comes from it.
            _spriteAssets.Add(CibaResourceManager.instance.LoadAsset<SpriteAsset>("GUI/CommonIcon", "InlineIcon/Icon32"));

            _InitializeData();
        }

        void _InitializeData()
        {
            CibaLog.Debug2("InlineManager Initialize");
            // Clearing first lets a later call rebuild from scratch instead of throwing on
            // duplicate keys in Add.
            tagToAsset.Clear();
            tagToSIG.Clear();
            idTagToSIG.Clear();
            idToAsset.Clear();

            for (int jj = 0; jj < _spriteAssets.Count; jj++)
            {
                SpriteAsset ta = _spriteAssets[jj];

                for (int ii = 0; ii < ta.ListSpriteGroup.Count; ii++)
                {
                    SpriteInforGroup sig = ta.ListSpriteGroup[ii];
                    // Both tables are checked together so they stay in step: a tag is either in
                    // both or in neither.
                    if (tagToAsset.ContainsKey(sig.Tag) || tagToSIG.ContainsKey(sig.Tag))
                    {
                        UnityEngine.Debug.LogError("InlineManager2: same tag in spriteAsset, tag=" + sig.Tag);
                    }
                    else
                    {
                        tagToSIG.Add(sig.Tag, sig);
                        tagToAsset.Add(sig.Tag, ta);
                    }
                }

                if (idToAsset.ContainsKey(ta.Id))
                {
                    UnityEngine.Debug.LogError("InlineManager2: duplicated asset id , id=" + ta.Id);
                }
                else
                {
                    idToAsset.Add(ta.Id, ta);
                }

                //asset里边有子资源是sig，现在建立个把ta.id和sig.tag都映射到sig上的table

                Dictionary<string, SpriteInforGroup> localIDTag2SIG = null;
                // An id seen earlier reuses its existing table, so groups from assets sharing that
                // id are merged here.
                if (idTagToSIG.TryGetValue(ta.Id, out localIDTag2SIG) == false)
                {
                    localIDTag2SIG = new Dictionary<string, SpriteInforGroup>();
                    idTagToSIG.Add(ta.Id, localIDTag2SIG);
                }

                for (int ii = 0; ii < ta.ListSpriteGroup.Count; ii++)
                {
                    SpriteInforGroup sig = ta.ListSpriteGroup[ii];
                    // Within one id the first group for a tag wins, and later ones are dropped
                    // silently, without the error log the global tables give.
                    if (localIDTag2SIG.ContainsKey(sig.Tag) == false)
                    {
                        localIDTag2SIG.Add(sig.Tag, sig);
                    }
                }
            }
        }

     
        public SpriteAsset GetSpriteAsset(string tag)
        {
            SpriteAsset asset = null;
            if (tagToAsset.TryGetValue(tag, out asset) == false)
            {
                UnityEngine.Debug.LogError("InlineManager2: tag not found: " + tag);
                return null;
            }
            return asset;
        }

        public SpriteInforGroup GetSpriteInforGroup(string tag)
        {
            SpriteInforGroup sig = null;
            if (tagToSIG.TryGetValue(tag, out sig) == false)
            {
                UnityEngine.Debug.LogError("InlineManager2: tag not found: " + tag);
                return null;
            }
            return sig;
        }

        public SpriteAsset GetSpriteAsset(int id)
        {
            SpriteAsset asset = null;
            if (idToAsset.TryGetValue(id, out asset) == false)
            {
                UnityEngine.Debug.LogError("InlineManager2: id not found: " + id);
                return null;
            }
            return asset;
        }

        /// <summary>
        /// This is a two-step lookup. A missing id and a missing tag under a known id log different
        /// messages, and both return null.
        /// </summary>
        public SpriteInforGroup GetSpriteInforGroup(int id, string tag)
        {
            Dictionary<string, SpriteInforGroup> tag2SIG = null;
            if (idTagToSIG.TryGetValue(id, out tag2SIG) == false)
            {
                UnityEngine.Debug.LogError("InlineManager2: id not found: " + id);
                return null;
            }

            SpriteInforGroup sig = null;
            if (tag2SIG.TryGetValue(tag, out sig) == false)
            {
                UnityEngine.Debug.LogError("InlineManager2: tag not found: " + tag);
                return null;
            }

            return sig;
        }

    }

}
