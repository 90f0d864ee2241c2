# Generator of the BIM server stand-in's data (stubs/server/data): one record and one schema per
# section type the client knows. Field names are read from the model classes in src/Model.
# Run: python3 stubs/server/gen_data.py   (rewrites data/records and data/schemas)
import json
import math
import os
import re

HERE = os.path.dirname(os.path.abspath(__file__))
MODEL_DIR = os.path.join(HERE, '..', '..', 'src', 'Model')
DATA = os.path.join(HERE, 'data')

BUILD = [
    ('KAICSSZ', 'ShuiZhaModel', '开敞式水闸'), ('YUANXXSC', 'YuanXingXuShuiChiModel', '圆形蓄水池'),
    ('JUXXSC', 'JuXingXuShuiChiModel', '矩形蓄水池'), ('QUANSH', 'QuanShiModel', '泉室'),
    ('TONGJQSH', 'QuanShiTongJiaoModel', '砼浇泉室'), ('KAICSDKJ', 'DaKouJingModel', '开敞式大口井'),
    ('DIESH', 'DieShuiModel', '跌水'), ('DILSXLC', 'XiaoLiChiModel', '底流式消力池'),
    ('HAIM', 'HaiManModel', '海漫'), ('GANGGDC', 'DuCaoModel', '钢管渡槽'), ('PUG', 'PuGaiModel', '铺盖'),
    ('GUF', 'GuFangModel', '谷坊'), ('GUANJ', 'GuanJingModel', '管井'),
    ('JIESHLD', 'JieShuiLangDaoModel', '截水廊道'), ('JIANCHJ', 'JianChaJingModel', '检查井'),
    ('PINZHJCHJ', 'JianChaJingYuZhiModel', '拼装检查井'), ('SHUIBJ', 'ShuiBiaoJingModel', '水表井'),
    ('PINZHSHBJ', 'ShuiBiaoJingYuZhiModel', '拼装水表井'), ('FENSHJ', 'FenShuiJingModel', '分水井'),
    ('PINZHFSHJ', 'FenShuiJingYuZhiModel', '拼装分水井'), ('JIANYJ', 'JianYaJingModel', '减压井'),
    ('FANGKJ', 'FangKongJingModel', '放空井'), ('GONGSHJ', 'GongShuiJingModel', '供水井'),
    ('DOUP', 'DouPoModel', '陡坡'), ('JIANYCH', 'JianYaChiModel', '减压池'), ('JJING', 'JiJingModel', '机井'),
    ('PRXSSZHEND', 'ZhenDun1Model', '平入斜上式镇墩'), ('PRXXSZHEND', 'ZhenDun2Model', '平入斜下式镇墩'),
    ('PXLCSZHEND', 'ZhenDun3Model', '平行落差式镇墩'), ('PXCQSZHEND', 'ZhenDun4Model', '平行齿墙式镇墩'),
    ('PAIJ', 'PaiJiaModel', '排架'),
]
SHAPE = [
    ('JUXQ', 'LinearityJuXingModel', '矩型渠'), ('TIXQ', 'LinearityTiXingQuModel', '梯型渠'),
    ('UXQ', 'LinearityUXingModel', 'U型渠'), ('YUANXING', 'LinearityGuanDaoModel', '圆形管道'),
    ('FUXSIDQ', 'LinearityDangQiangFuXieShiModel', '俯斜式挡墙'),
    ('YANGXSIDQ', 'LinearityDangQiangYangXieShiModel', '仰斜式挡墙'),
    ('HENGZSIDQ', 'LinearityDangQiangHengZhongShiModel', '衡重式挡墙'),
    ('BINGWXSIDQ', 'LinearityDangQiangBingXiangShiModel', '宾格网箱式挡墙'),
    ('ANPSIDQ', 'LinearityDangQiangAnPoModel', '岸坡挡墙'),
]

# Materials offered; the MaterialsFactory prefab must hold a material of each name.
CONCRETE = ['C15砼', 'C20砼', 'C25砼', 'C30砼']
PIPES = ['PE', 'PVC', '钢管']
MATERIALS = CONCRETE + ['M10浆砌石', '砂砾石', '黏土', '沥青', '土工膜', '钢筋', '钢管', '铸铁', '铁皮', 'PE', 'PVC', '玻璃', '透明']


def ground(lng, lat):
    """Terrain height (m) of the server's raster at a WGS-84 point: a gentle plane, see Program.cs Ground()."""
    return 20.0 + 200.0 * (lng - 113.2) + 100.0 * (lat - 23.0)


def ground_under(lng, lat):
    """The height the program finds under a record's GCJ-02 point: it looks the raster up at the
    point's WGS-84 conversion (src/Terrain/TerrainUtils.cs GCJ02_To_WGS84, ported here)."""
    a, ee = 6378245.0, 0.00669342162296594323
    x, y = lng - 105.0, lat - 35.0
    d_lat = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * math.sqrt(abs(x))
    d_lat += (20.0 * math.sin(6.0 * x * math.pi) + 20.0 * math.sin(2.0 * x * math.pi)) * 2.0 / 3.0
    d_lat += (20.0 * math.sin(y * math.pi) + 40.0 * math.sin(y / 3.0 * math.pi)) * 2.0 / 3.0
    d_lat += (160.0 * math.sin(y / 12.0 * math.pi) + 320 * math.sin(y * math.pi / 30.0)) * 2.0 / 3.0
    d_lng = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * math.sqrt(abs(x))
    d_lng += (20.0 * math.sin(6.0 * x * math.pi) + 20.0 * math.sin(2.0 * x * math.pi)) * 2.0 / 3.0
    d_lng += (20.0 * math.sin(x * math.pi) + 40.0 * math.sin(x / 3.0 * math.pi)) * 2.0 / 3.0
    d_lng += (150.0 * math.sin(x / 12.0 * math.pi) + 300.0 * math.sin(x / 30.0 * math.pi)) * 2.0 / 3.0
    rad_lat = lat / 180.0 * math.pi
    magic = 1 - ee * math.sin(rad_lat) ** 2
    d_lat = (d_lat * 180.0) / ((a * (1 - ee)) / (magic * math.sqrt(magic)) * math.pi)
    d_lng = (d_lng * 180.0) / (a / math.sqrt(magic) * math.cos(rad_lat) * math.pi)
    return ground(lng - d_lng, lat - d_lat)


def fmt(v):
    s = ('%.6f' % v).rstrip('0').rstrip('.')
    return s if s else '0'


# ---- reading the model classes ---------------------------------------------------------------
DECL = re.compile(r'^\s*(?:\[[^\]]*\]\s*)*(public|private|protected|internal)?\s*(float|int|string|bool|Material|List<float>)\s+([^;(){}]+);\s*(?://(.*))?$')


def read_model(cls):
    path = os.path.join(MODEL_DIR, cls + '.cs')
    if not os.path.exists(path):
        return None
    fields = []      # (access, type, name, default, note)
    members = set()  # every field name, of any type
    children = []    # [child name, material field, code field, variable, line, blocks]
    sets = []        # (variable, 1 material | 2 code, field, line, blocks): what a part is given
    objs = {}        # MaterialsObj variable -> the code field put in it
    lookups = []     # (code field, line, blocks): codes the model looks up in the catalogue
    blocks = []      # the lines of the braces open at this line: namespace, class, method, ...
    header = None
    for i, line in enumerate(open(path, encoding='utf-8-sig')):
        code = re.sub(r'"[^"]*"', '""', line.split('//')[0])
        at = tuple(blocks)
        m = re.search(r'\[Header\("([^"]*)"\)\]', line)
        if m:
            header = m.group(1)
        if len(at) == 2:
            d = DECL.match(line)
            if d and '=>' not in line:
                for part in re.split(r',(?=(?:[^"]*"[^"]*")*[^"]*$)', d.group(3)):
                    nm = part.split('=')[0].strip()
                    default = part.split('=', 1)[1].strip() if '=' in part else ''
                    if re.match(r'^\w+$', nm):
                        fields.append((d.group(1) or 'private', d.group(2), nm, default, header or (d.group(4) or '').strip()))
                header = None
            elif line.strip() and not line.strip().startswith('['):
                header = None
            f = re.match(r'^\s*(?:\[[^\]]*\]\s*)*(?:\w+\s+)*[\w.]+(?:<[^>]*>)?(?:\[\])?\s+(\w+)\s*(?:=[^;]*)?;', code)
            if f:
                members.add(f.group(1))
        n = re.search(r'(\w+)\.name\s*=\s*"([^"]+)";', line)
        if n and len(at) >= 3:
            children.append([n.group(2), None, None, n.group(1), i, at])
        c = re.search(r'(\w+)\.(?:material|mat_cache)\s*=\s*(?:(?:this\.)?\w+\.(?:material|mat_cache)\s*=\s*)*(?:this\.)?(\w+);', code)
        if c:
            sets.append((c.group(1), 1, c.group(2), i, at))
        # A part's code: "part.materialCode = f;", or "o.Code = f;" with "part.materialsObj = o;".
        c = re.search(r'(\w+)\.Code\s*=\s*(?:this\.)?(\w+);', code)
        if c:
            objs[c.group(1)] = c.group(2)
        c = re.search(r'(\w+)\.materialsObj\s*=\s*(\w+);', code)
        if c and c.group(2) in objs:
            sets.append((c.group(1), 2, objs[c.group(2)], i, at))
        c = re.search(r'(\w+)\.materialCode\s*=\s*(?:this\.)?(\w+);', code)
        if c:
            sets.append((c.group(1), 2, c.group(2), i, at))
        c = re.search(r'(?:this\.)?(\w+)\s*=\s*CommonUtils\.materialsStandardFactory\.GetComponentMats\(.*\)\.code\s*;', code)
        if c:
            lookups.append((c.group(1), i, at))
        for ch in code:
            if ch == '{':
                blocks.append(i)
            elif ch == '}':
                blocks.pop()

    def parts_of(cands, line, at):
        # Of the parts named in the same method: the one named in the same block (the last before
        # the line, else the first after it), else the last named before it in an enclosing block,
        # else those named after it in the blocks inside its own (branches that all share it).
        cands = [ch for ch in cands if ch[5][:3] == at[:3]]
        same = [ch for ch in cands if ch[5] == at]
        before = [ch for ch in same if ch[4] < line] or [ch for ch in cands if ch[4] < line and at == ch[5][:len(at)]]
        if before or same:
            return [before[-1] if before else same[0]]
        return [ch for ch in cands if ch[4] > line and ch[5][:len(at)] == at]

    # What a part is given goes to that variable's part, or, for a part the model keeps in a field,
    # to that part wherever it is named.
    for var, k, field, line, at in sets:
        found = parts_of([ch for ch in children if ch[3] == var], line, at)
        if not found and var in members:
            found = [ch for ch in children if ch[3] == var][-1:]
        for child in found:
            if child[k] is None:
                child[k] = field
    # A code the model looks up in the catalogue and gives to no part belongs to the part built
    # before it whose variable its name ends with ("chuShuiWanTouCode": wanTou), else to the part it
    # follows, as the first code looked up after that part is named.
    handed = {ch[2] for ch in children}
    free = []
    for field, line, at in lookups:
        before = [ch for ch in children if ch[5][:3] == at[:3] and ch[4] < line]
        child = next((ch for ch in reversed(before) if field.lower().endswith(ch[3].lower() + 'code')), None)
        if field in handed or child is not None and child[2] is not None:
            continue
        if child is not None:
            child[2] = field
        elif before:
            free.append((field, before[-1]))
    for field, child in free:
        if child[2] is None and field not in {ch[2] for ch in children}:
            child[2] = field
    return fields, children


def number(default):
    s = default.strip().rstrip('fF')
    if s.startswith('.'):
        s = '0' + s
    try:
        v = float(s)
    except ValueError:
        return None
    return v


def material_for(text):
    t = text or ''
    rules = [('透明', '透明'), ('玻璃', '玻璃'), ('PVC', 'PVC'), ('PE', 'PE'), ('钢筋', '钢筋'), ('锚筋', '钢筋'),
             ('拉杆', '钢筋'), ('铁皮', '铁皮'), ('机箱', '铁皮'), ('井盖', '铸铁'), ('孔盖', '铸铁'), ('筒盖', '铸铁'),
             ('闸阀', '铸铁'), ('铸铁', '铸铁'), ('钢', '钢管'), ('管', '钢管'), ('弯头', '钢管'), ('加劲环', '钢管'),
             ('垫层', 'C15砼'), ('滤料', '砂砾石'), ('卵石', '砂砾石'), ('砾石', '砂砾石'), ('砂', '砂砾石'),
             ('黏土', '黏土'), ('块石', 'M10浆砌石'), ('砌石', 'M10浆砌石'), ('伸缩缝', '沥青'), ('防渗', '土工膜'),
             ('保温', '土工膜')]
    for key, mat in rules:
        if key in t:
            return mat
    return 'C25砼'


def string_material_for(name):
    n = name.lower()
    for key, mat in [('pvc', 'PVC'), ('pe', 'PE'), ('jingbiguan', 'PVC'), ('baowen', '土工膜'), ('jixiang', '铁皮'),
                     ('shensuofeng', '沥青'), ('zhafa', '铸铁'), ('kongai', '铸铁'), ('konggai', '铸铁')]:
        if key in n:
            return mat
    return '钢管'


def select_for(mat):
    if mat in CONCRETE:
        return ','.join(CONCRETE)
    if mat in PIPES:
        return ','.join(PIPES)
    return ''


def unit_for(name, value):
    n = name.lower()
    if n.startswith('angle'):
        return '°'
    if n.startswith('diameter'):
        return 'mm' if value is not None and value >= 10 else 'm'
    if re.match(r'^(thickness|width|high|length|depth|distance|offset|radius|height)', n):
        return 'mm' if value is not None and value >= 50 else 'm'
    if n.startswith('volume'):
        return 'm³'
    return ''


def attr(name, remark, value='', unit='', select='', revise='true', depend='', typ=None):
    a = {'key': '', 'objName': '', 'remark': remark, 'standard': '', 'alias': name, 'name': name,
         'uiUnit': 'mm' if unit == 'm' else unit, 'unit': unit, 'value': value,
         'type': typ or ('select' if select else 'input'), 'select': select, 'depend': depend, 'revise': revise}
    return a


def coor_section():
    return {'key': 'coor', 'objName': '', 'remark': '坐标', 'attribute': [
        attr('rotation', '旋转', typ='coordinate'),
        attr('position', '坐标', typ='coordinate'),
        attr('designElevation', '设计高程', typ='input'),
    ]}


HYDRAULIC = {'liuLiang': ('设计流量', 'm³/s'), 'chuShuiLiang': ('出水量', 'm³/h'), 'shuiLiuLiang': ('水流量', 'm³/s'),
             'volume': ('容积', 'm³'), 'chuShuiLiang_': ('出水量', 'm³/h')}
STRUCT = {'diJiYingLi': ('地基允许承载力', 'kPa')}


def make_schema(code, cls, title, overrides=None, max_dim=6):
    overrides = overrides or {}
    info = read_model(cls)
    schema = {'coor': coor_section()}
    if info is None:
        return schema
    fields, children = info
    public = [f for f in fields if f[0] == 'public']
    hyd, dim, struct = [], [], []
    for access, typ, name, default, note in public:
        if typ not in ('float', 'int'):
            continue
        ov = overrides.get(name)
        v = number(default) if default else None
        value = fmt(v) if v else ''
        if name in HYDRAULIC or name in STRUCT:
            remark, unit = HYDRAULIC.get(name) or STRUCT.get(name)
            (hyd if name in HYDRAULIC else struct).append(attr(name, remark, value, unit))
        elif (v or ov) and len(dim) < max_dim or ov:
            remark = (note or name).strip()
            dim.append(attr(name, remark, value, unit_for(name, v)))
        else:
            continue
        if ov:
            target = (hyd + dim + struct)
            target = [a for a in target if a['name'] == name][0]
            target.update(ov)
            if target.get('select') and target['type'] == 'input':
                target['type'] = 'select'
    if hyd:
        schema['hydraulics'] = {'key': 'hydraulics', 'objName': '', 'remark': '水利要素', 'attribute': hyd}
    if dim:
        schema['dimension'] = {'key': 'dimension', 'objName': '', 'remark': '控制尺寸', 'attribute': dim}
    if struct:
        schema['structure'] = {'key': 'structure', 'objName': '', 'remark': '地基处理', 'attribute': struct}

    # Components: one group per child the model names, with its material and its rating code: the
    # value the class gives the code field, empty where it gives none.
    known = {f[2]: f for f in fields}
    groups, used, field_values = [], set(), {}
    for child in dict.fromkeys(ch[0] for ch in children):
        same = [ch for ch in children if ch[0] == child]
        matField = next((ch[1] for ch in same if ch[1] in known and known[ch[1]][1] == 'Material'), None)
        codeField = next((ch[2] for ch in same if ch[2] in known and known[ch[2]][1] == 'string'), None)
        if matField is None:
            continue
        mat = field_values.setdefault(matField, material_for(child + known[matField][4]))
        rows = [attr(matField, '材质', mat, select=select_for(mat), typ='select' if select_for(mat) else 'text')]
        used.add(matField)
        if codeField:
            code_value = re.match(r'^"([^"]*)"$', known[codeField][3])
            rows.append(attr(codeField, '定额编号', code_value.group(1) if code_value else '', revise='true', typ='text'))
            used.add(codeField)
        groups.append({'key': 'componentName', 'objName': child, 'remark': child, 'attribute': rows})
    hidden = []
    for access, typ, name, default, note in fields:
        if name in used:
            continue
        if typ == 'Material':
            hidden.append(attr(name, note or name, material_for(note + name), revise='false', typ='text'))
        elif typ == 'string' and name.endswith('Mat'):
            hidden.append(attr(name, name, string_material_for(name), revise='false', typ='text'))
        elif typ == 'string' and name.endswith('Connect'):
            mat = string_material_for(name[:-len('Connect')])
            hidden.append(attr(name, name, '热熔连接' if mat in ('PE', 'PVC') else '法兰连接', revise='false', typ='text'))
        elif typ == 'string' and name.endswith('Conditions'):
            hidden.append(attr(name, name, '1.0MPa', revise='false', typ='text'))
    comp = {'key': 'component', 'objName': '', 'remark': '构件'}
    if hidden:
        comp['attribute'] = hidden
    if groups:
        comp['attributeGroup'] = groups
    if hidden or groups:
        schema['component'] = comp
    return schema


# Fuller schemas: units, select lists and editable rows the side panel offers.
OVERRIDES = {
    'JIANCHJ': {
        'high_fuTu': {'remark': '覆土深', 'unit': 'm', 'uiUnit': 'mm', 'value': '2'},
        'diameter': {'remark': '主管直径', 'unit': 'mm', 'uiUnit': 'mm', 'value': '600',
                     'select': '400,450,500,600,700,800', 'type': 'select'},
    },
    'JUXXSC': {
        'volume': {'remark': '容积', 'unit': 'm³', 'uiUnit': 'm³', 'value': '20', 'select': '20,30', 'type': 'select'},
        'diameterPE_jin': {'remark': 'PE进水管直径', 'unit': 'mm', 'uiUnit': 'mm', 'value': '75',
                           'select': '50,63,75,90,110', 'type': 'select'},
        'diameterPE_chu': {'remark': 'PE出水管直径', 'unit': 'mm', 'uiUnit': 'mm', 'value': '75',
                           'select': '50,63,75,90,110', 'type': 'select'},
        'thickness_kong': {'remark': '进人孔墙厚', 'unit': 'm', 'uiUnit': 'mm', 'value': '0.2'},
        'high_fuTu': {'remark': '进人孔覆土高度', 'unit': 'm', 'uiUnit': 'mm', 'value': '1'},
        'diameter_tongFeng': {'remark': '通风管直径', 'unit': 'mm', 'uiUnit': 'mm', 'value': '200',
                              'select': '100,150,200', 'type': 'select'},
    },
    'JJING': {
        'depth': {'remark': '井深', 'unit': 'm', 'uiUnit': 'mm', 'value': '50'},
        'diameter': {'remark': '井径', 'unit': 'mm', 'uiUnit': 'mm', 'value': '125',
                     'select': '100,125,150,200', 'type': 'select'},
        'width_jingTai': {'remark': '井台宽', 'unit': 'm', 'uiUnit': 'mm', 'value': '1'},
        'thickness_jingtai': {'remark': '井台厚', 'unit': 'm', 'uiUnit': 'mm', 'value': '0.15'},
    },
    'YUANXING': {
        'ratioRadius': {'remark': '拐弯半径系数', 'unit': '', 'uiUnit': '', 'value': '5', 'select': '5,6,7,8',
                        'type': 'select'},
        'diameter': {'remark': '内径', 'unit': 'mm', 'uiUnit': 'mm', 'value': '1000',
                     'select': '300,400,500,600,800,1000,1200', 'type': 'select'},
        'thickness': {'remark': '壁厚', 'unit': 'm', 'uiUnit': 'mm', 'value': '0.02'},
    },
}


def shape_extra(code, schema):
    """The pipe keeps its material in private strings and a Material field; offer them as a
    component of the child "管道"."""
    if code != 'YUANXING':
        return
    comp = schema.setdefault('component', {'key': 'component', 'objName': '', 'remark': '构件'})
    comp['attribute'] = [a for a in comp.get('attribute', []) if a['name'] not in ('mat1', 'guanDaoMat')]
    comp['attributeGroup'] = [{'key': 'componentName', 'objName': '管道', 'remark': '管道', 'attribute': [
        attr('mat1', '材质', 'PE', select=','.join(PIPES), typ='select'),
        attr('guanDaoMat', '型号', 'PE', select=','.join(PIPES), revise='false', typ='select'),
        attr('guanDaoConnect', '连接方式', '热熔连接', select='热熔连接,法兰连接', typ='select'),
        attr('guanDaoConditions', '压力等级', '1.0MPa', select='0.6MPa,1.0MPa,1.6MPa', typ='select'),
        attr('guanDaoCode', '定额编号', '', typ='text'),
    ]}]
    comp['attribute'] = [a for a in comp['attribute'] if a['name'] not in ('guanDaoConnect', 'guanDaoConditions')]
    if not comp['attribute']:
        del comp['attribute']


def dumps(obj, indent=''):
    """JSON with one attribute (a flat object) per line."""
    if isinstance(obj, dict) and any(isinstance(v, (dict, list)) for v in obj.values()):
        inner = indent + '  '
        items = ['%s%s: %s' % (inner, json.dumps(k, ensure_ascii=False), dumps(v, inner)) for k, v in obj.items()]
        return '{\n' + ',\n'.join(items) + '\n' + indent + '}'
    if isinstance(obj, list) and obj:
        inner = indent + '  '
        return '[\n' + ',\n'.join(inner + dumps(v, inner) for v in obj) + '\n' + indent + ']'
    return json.dumps(obj, ensure_ascii=False, separators=(', ', ': '))


def write(path, obj):
    with open(path, 'w', encoding='utf-8', newline='\n') as f:
        f.write(dumps(obj) + '\n')


def main():
    for sub in ('records', 'schemas'):
        d = os.path.join(DATA, sub)
        os.makedirs(d, exist_ok=True)
        for n in os.listdir(d):
            if n.endswith('.json'):
                os.remove(os.path.join(d, n))

    # The pipeline route: its points 1 and 2 carry the structures build-jianchj and build-fangkj.
    route = [(113.2990, 23.0990), (113.2996, 23.0992), (113.3002, 23.0990), (113.3008, 23.0993)]
    on_route = {'JIANCHJ': route[1], 'FANGKJ': route[2]}

    for i, (code, cls, title) in enumerate(BUILD):
        lng, lat = on_route.get(code, (113.3000 + 0.0005 * (i % 6), 23.1000 + 0.0005 * (i // 6)))
        elev = round(ground_under(lng, lat), 2)
        rid = 'build-' + code.lower()
        record = {'id': rid, 'buildId': rid, 'sectionType': code, 'name': title,
                  'center': '%s,%s,%s' % (fmt(lng), fmt(lat), fmt(elev)),
                  'attributes': {'position': '%s,%s' % (fmt(lng), fmt(lat)), 'designElevation': fmt(elev),
                                 'rotation': '1,0'}}
        write(os.path.join(DATA, 'records', rid + '.json'), record)
        write(os.path.join(DATA, 'schemas', code + '.json'), make_schema(code, cls, title, OVERRIDES.get(code)))

    for k, (code, cls, title) in enumerate(SHAPE):
        if code == 'YUANXING':
            pts = route
        else:
            lat0 = 23.0980 - 0.0004 * k
            pts = [(113.2990 + 0.0006 * j, lat0 + (0.0002 if j % 2 else 0.0)) for j in range(4)]
        coords = []
        for j, (lng, lat) in enumerate(pts):
            ele = ground_under(lng, lat) - (1.5 if code == 'YUANXING' else 0.0)
            p = {'lng': fmt(lng), 'lat': fmt(lat), 'ele': fmt(round(ele, 2))}
            if code == 'YUANXING' and j == 1:
                p['buildId'] = 'build-jianchj'
            if code == 'YUANXING' and j == 2:
                p['buildId'] = 'build-fangkj'
            coords.append(p)
        rid = 'shape-' + code.lower()
        record = {'id': rid, 'sectionType': code, 'name': title, 'shapeCoordinate': coords, 'attributes': {}}
        write(os.path.join(DATA, 'records', rid + '.json'), record)
        schema = make_schema(code, cls, title, OVERRIDES.get(code))
        shape_extra(code, schema)
        write(os.path.join(DATA, 'schemas', code + '.json'), schema)
    print('materials:', ','.join(dict.fromkeys(MATERIALS)))


if __name__ == '__main__':
    main()
